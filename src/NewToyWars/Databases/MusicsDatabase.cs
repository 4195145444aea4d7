using peldador.NewToyWars.Serializables;
namespace peldador.NewToyWars.Databases
{
    
    /// <summary>
    /// Singleton database of musics. Instance is null until Initialize is called, and calling
    /// Initialize again keeps the first instance.
    /// </summary>
    public class MusicsDatabase : BaseDatabase<Musics>
    {
		#region Singleton
		
		static private MusicsDatabase _sInstance;

		static public MusicsDatabase Instance
		{
			get
			{
				return _sInstance;
			}
		}
			
		static public void Initialize()
		{
			if (_sInstance == null)
			{
				_sInstance = new MusicsDatabase();
			}
		}
		
		#endregion
    }
}

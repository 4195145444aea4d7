/*
 * Holds the single shared database of hat entries, which Initialize creates on first call.
 */
using peldador.MedievalToyWars.Serializables;
using peldador.NewToyWars.Databases;
namespace peldador.MedievalToyWars.Databases
{
    
    public class HatsDatabase : BaseDatabase<Hats>
    {
		#region Singleton
		
		static private HatsDatabase _sInstance;

		/// <summary>
		/// Null before Initialize runs; repeated Initialize calls keep the first instance.
		/// </summary>
		static public HatsDatabase Instance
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
				_sInstance = new HatsDatabase();
			}
		}
		
		#endregion
    }
}

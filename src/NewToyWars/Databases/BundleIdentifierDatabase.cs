using peldador.NewToyWars.Serializables;
namespace peldador.NewToyWars.Databases
{
    
    /// <summary>
    /// Singleton database of the bundle's identification. Instance is null until Initialize is called, and calling
    /// Initialize again keeps the first instance.
    /// </summary>
    public class BundleIdentifierDatabase : BaseDatabase<BundleIdentifier>
    {
		#region Singleton
		
		static private BundleIdentifierDatabase _sInstance;

		static public BundleIdentifierDatabase Instance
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
				_sInstance = new BundleIdentifierDatabase();
			}
		}
		
		#endregion
    }
}

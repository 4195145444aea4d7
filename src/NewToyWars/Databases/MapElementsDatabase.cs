using peldador.NewToyWars.Serializables;
namespace peldador.NewToyWars.Databases
{
    
    /// <summary>
    /// Singleton database of map elements. Instance is null until Initialize is called, and calling
    /// Initialize again keeps the first instance.
    /// </summary>
    public class MapElementsDatabase : BaseDatabase<MapElements>
    {
		#region Singleton
		
		static private MapElementsDatabase _sInstance;

		static public MapElementsDatabase Instance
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
				_sInstance = new MapElementsDatabase();
			}
		}
		
		#endregion
    }
}

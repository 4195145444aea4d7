/*
 * Holds the single shared database of cannon entries, which Initialize creates on first call.
 */
using peldador.MedievalToyWars.Serializables;
using peldador.NewToyWars.Databases;
namespace peldador.MedievalToyWars.Databases
{
    
    public class CannonsDatabase : BaseDatabase<Cannons>
    {
		#region Singleton
		
		static private CannonsDatabase _sInstance;

		/// <summary>
		/// Null until Initialize has been called; later Initialize calls keep the first instance.
		/// </summary>
		static public CannonsDatabase Instance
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
				_sInstance = new CannonsDatabase();
			}
		}
		
		#endregion
    }
}

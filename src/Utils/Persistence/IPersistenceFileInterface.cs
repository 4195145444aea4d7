/*
 * Stores floats, 32-bit ints and strings by key, returning the supplied default on reads. It also
 * offers key checks, deletion of one key or all keys, and a separate Save.
 */
namespace peldador.Utils.Persistence
{
	public interface IPersistenceFileInterface
	{	
		bool HasKey (string key);
		float GetFloat (string key, float defaultValue);
		int GetInt32 (string key, int defaultValue);
		string GetString (string key, string defaultValue);
		void SetFloat (string key, float value);
		void SetInt32 (string key, int value);
		void SetString (string key, string value);
		void DeleteAll ();
		void DeleteKey (string key);
		void Save();
	}
}

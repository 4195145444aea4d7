using UnityEngine;

namespace peldador.Utils
{
	/// <summary>
	/// Reads the texts of one language, grouped in sessions (sheets) of keys.
	/// </summary>
	public abstract class BaseLocalizationParser
	{
		protected BaseLocalizationParser()
		{
		}

		/// <summary>
		/// Loads the language's texts, or a fallback language; false when none could be loaded.
		/// </summary>
		public abstract bool Load(SystemLanguage systemLanguage);

		public abstract string GetText(string session, string key);

		public abstract bool ContainsSession(string session);

		public abstract bool ContainsKey(string session, string key);
	}
}

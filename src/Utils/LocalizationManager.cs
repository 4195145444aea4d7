using UnityEngine;

namespace peldador.Utils
{
	/// <summary>
	/// The game's texts by session and key, read through the parser the start sets up.
	/// </summary>
	public static class LocalizationManager
	{
		private static BaseLocalizationParser sParser;

		/// <summary>
		/// Loads the language with the parser; false when it found none.
		/// </summary>
		public static bool Initialize(BaseLocalizationParser parser, SystemLanguage language)
		{
			sParser = parser;
			return sParser.Load(language);
		}

		public static string GetText(string session, string key)
		{
			return sParser.GetText(session, key);
		}

		public static bool ContainsKey(string session, string key)
		{
			return sParser.ContainsSession(session) && sParser.ContainsKey(session, key);
		}
	}
}

/*
 * Localization parser backed by the Language class. Load chooses a supported language and switches
 * to it. The lookups pass the session through as the sheet name.
 */
using UnityEngine;
using peldador.Utils;

namespace peldador.M2HLocalization {
	public class M2HLocalizationParser : BaseLocalizationParser {
		readonly SystemLanguage DEFAULT_LANGUAGE = SystemLanguage.English;

		public M2HLocalizationParser() : base() {
		}

		public override bool Load (SystemLanguage systemLanguage) {
			var currentLanguage = Language.LanguageNameToCode(systemLanguage);
			var languageAlias = currentLanguage.ToString();
			var supportedLanguages = Language.GetLanguages();
			// Falls back in order: the requested language, the configured default code, English,
			// then the first supported language. With no supported languages it returns false
			// without switching.
			if (supportedLanguages.Count(supportedLanguage => supportedLanguage.Equals(languageAlias)) == 0) {
				languageAlias = Language.settings.defaultLangCode;
				if (supportedLanguages.Count(supportedLanguage => supportedLanguage.Equals(languageAlias)) == 0) {
					languageAlias = Language.LanguageNameToCode(DEFAULT_LANGUAGE).ToString();
					if (supportedLanguages.Count(supportedLanguage => supportedLanguage.Equals(languageAlias)) == 0) {
						if (supportedLanguages.Length == 0) {
							return false;
						}
						languageAlias = supportedLanguages[0];
					}
				}
			}
			return Language.SwitchLanguage(languageAlias);
		}

		public override string GetText (string session, string key) {
            return Language.Get(key, session);
		}

		public override bool ContainsSession (string session) {
            return Language.HasSheet(session);
		}

		public override bool ContainsKey (string session, string key) {
            return Language.Has(key, session);
		}
	}
}

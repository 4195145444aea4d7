/*
 * Maps a chapter or level identification to chapter-specific resources: asset names built from
 * format strings, localization and store keys, and colors taken from per-chapter tables. Every
 * method is a direct lookup over the constants below, except GetTitle, which passes the derived
 * key to the localization manager.
 */
namespace peldador.MedievalToyWars.ChapterDecoration
{
    using peldador.NewToyWars.Levels.Identification;
    using peldador.Utils;
    using UnityEngine;
    public static class ChapterDataRetriever
    {
        #region Private Members

        /// <summary>
        /// D2 pads the chapter id to two digits, e.g. chapter 4 gives "SpecificGuiElements_C04" and
        /// chapter 12 gives "SpecificGuiElements_C12".
        /// </summary>
        private const string SPECIFIC_GUI_ELEMENTS_COLLECTION_NAME_FORMAT = "SpecificGuiElements_C{0:D2}";
        private const string COIN_BREAKING_ANIMATION_NAME_FORMAT = "C{0:D2}";
        private const string COIN_SHINING_ANIMATION_NAME_FORMAT = "C{0:D2}";
        private const string BG_COIN_NAME_FORMAT = "bg_coinC{0:D2}";

        private const string CHAPTER_LOCALIZED_KEY_FORMAT = "CHAPTER_{0}_NAME_PAID";

        private const string CHAPTER_SHOP_PACKAGE_NAME_FORMAT = "Campaign{0}";

        /// <summary>
        /// The color tables are indexed directly by ChapterId. Each holds three entries, so any id
        /// outside 0 to 2 throws IndexOutOfRangeException.
        /// </summary>
        private static readonly Color[] FLAG_NUMBER_INDICATOR_COLOR_PER_CHAPTER = {
            new Color(0.733333f, 0.145098f, 0f),
            new Color(0.384313f, 0.184313f, 0.223529f),
            new Color(0.2823f, 0.3215f, 0.4352f)
        };

        private static readonly Color[] LOST_LEVEL_MARK_COLORS = {
            new Color(0.3607f, 0.1254f, 0.0823f, 1f), // 0
            new Color(0.6196f, 0.5137f, 0.2431f, 1f), // 1
            new Color(0.0196f, 0.7019f, 0.5058f, 1f), // 2
            
        };

        /// <summary>
        /// Internal rather than private, so other code in the assembly can read this table
        /// directly.
        /// </summary>
        internal static readonly Color[] CURRENCY_TEXT_COLORS = {
            new Color(0.98039f, 0.68627f, 0.22745f, 1f), // 0
            new Color(0.95294f, 0.54117f, 0.98823f, 1f), // 1
            new Color(0f, 1f, 0f, 1f)                    // 2
        };
        #endregion

        #region Public Methods

        /// <summary>
        /// The level's underscore form is inserted into the key pattern; GetTitle resolves this key
        /// in the CAMPAIGNS table.
        /// </summary>
        public static string GetLocalizedTitleKey(LevelIdentification levelConstraint)
        {
            return string.Format(CHAPTER_LOCALIZED_KEY_FORMAT, levelConstraint.ToUnderscoreString());
        }

        public static string GetSpecificGuiElementsCollectionName(ChapterIdentification chapterIdentification)
        {
            return string.Format(SPECIFIC_GUI_ELEMENTS_COLLECTION_NAME_FORMAT, chapterIdentification.ChapterId);
        }

        public static string GetCoinBreakingAnimationName(ChapterIdentification chapterIdentification)
        {
            return string.Format(COIN_BREAKING_ANIMATION_NAME_FORMAT, chapterIdentification.ChapterId);
        }

        /// <summary>
        /// Uses the same pattern as the breaking animation, so both return e.g. "C01" for chapter
        /// 1.
        /// </summary>
        public static string GetCoinShinningAnimationName(ChapterIdentification chapterIdentification)
        {
            return string.Format(COIN_SHINING_ANIMATION_NAME_FORMAT, chapterIdentification.ChapterId);
        }

        public static string GetCoinBackgroundName(ChapterIdentification chapterIdentification)
        {
            return string.Format(BG_COIN_NAME_FORMAT, chapterIdentification.ChapterId);
        }

        /// <summary>
        /// Builds the title key from the level, then fetches the localized text from the CAMPAIGNS
        /// table.
        /// </summary>
        public static string GetTitle(LevelIdentification levelConstraint)
        {
            return LocalizationManager.GetText("CAMPAIGNS", GetLocalizedTitleKey(levelConstraint));
        }      

        public static Color GetFlagNumberIndicatorColor(ChapterIdentification chapterIdentification)
        {
            return FLAG_NUMBER_INDICATOR_COLOR_PER_CHAPTER[chapterIdentification.ChapterId];
        }

        public static Color GetLostLevelMarkColor(ChapterIdentification chapterIdentification)
        {
            return LOST_LEVEL_MARK_COLORS[chapterIdentification.ChapterId];
        }

        public static Color GetCurrencyTextColor(ChapterIdentification chapterIdentification)
        {
            return CURRENCY_TEXT_COLORS[chapterIdentification.ChapterId];
        }

        /// <summary>
        /// The store alias is "Campaign" followed by the level's underscore form.
        /// </summary>
        public static string GetChapterStoreAlias(LevelIdentification levelConstraint)
        {
            return string.Format(CHAPTER_SHOP_PACKAGE_NAME_FORMAT, levelConstraint.ToUnderscoreString());
        }

        #endregion
    }
}

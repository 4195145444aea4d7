/*
 * A buyable chapter gate keyed by the level it opens. Its store alias and localized name key are
 * both built on each read by putting that level's underscore string into fixed formats.
 */
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Store;

namespace peldador.MedievalToyWars.Store
{
    /// <summary>
    /// A chapter gate that can be bought, named by the level that it opens.
    /// </summary>
    public class ChapterStoreItem : IStoreItem, IBuyableItem
    {
        /// <summary>
        /// The formats of ChapterDataRetriever.GetChapterStoreAlias and GetLocalizedTitleKey.
        /// </summary>
        private const string STORE_ALIAS_FORMAT = "Campaign{0}";
        private const string LOCALIZED_NAME_KEY_FORMAT = "CHAPTER_{0}_NAME_PAID";

        private readonly LevelIdentification _mLevelConstraint;

        public ChapterStoreItem(LevelIdentification levelConstraint)
        {
            _mLevelConstraint = levelConstraint;
        }

        public LevelIdentification LevelConstraint
        {
            get { return _mLevelConstraint; }
        }

        public string Alias
        {
            // Alias and StoreAlias return the same formatted string, so a change to
            // STORE_ALIAS_FORMAT changes both.
            get { return StoreAlias; }
        }

        public string LocalizedNameKey
        {
            // For example, if ToUnderscoreString gave 2_1, this would return
            // CHAPTER_2_1_NAME_PAID.
            get { return string.Format(LOCALIZED_NAME_KEY_FORMAT, _mLevelConstraint.ToUnderscoreString()); }
        }

        public string StoreAlias
        {
            get { return string.Format(STORE_ALIAS_FORMAT, _mLevelConstraint.ToUnderscoreString()); }
        }
    }
}

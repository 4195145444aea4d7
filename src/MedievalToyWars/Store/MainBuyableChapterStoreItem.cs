using peldador.NewToyWars.Levels.Identification;

namespace peldador.MedievalToyWars.Store
{
    /// <summary>
    /// The gate at the start of a chapter.
    /// </summary>
    public class MainBuyableChapterStoreItem : ChapterStoreItem
    {
        public MainBuyableChapterStoreItem(LevelIdentification levelConstraint) : base(levelConstraint)
        {
        }
    }
}

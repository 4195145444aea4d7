using peldador.MedievalToyWars.ChapterDecoration;
using UnityEngine;

namespace peldador.MedievalToyWars.Store
{
    /// <summary>
    /// The card of a buyable chapter: its title over the chapter's background.
    /// </summary>
    public class BaseChapterCard : BasePoolableStoreItemView<ChapterStoreItem>
    {
        [SerializeField]
        private tk2dTextMesh _titleText;

        protected override void OnStoreItemBound()
        {
            _titleText.text = ChapterDataRetriever.GetTitle(StoreItem.LevelConstraint);
            _titleText.Commit();
        }

        protected override void OnDestroy()
        {
        }
    }
}

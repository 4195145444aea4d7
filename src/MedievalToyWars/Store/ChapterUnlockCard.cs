/*
 * Builds the unlocked-chapter card: it instantiates the prefab from Resources and fills the title
 * text mesh with the chapter title, looked up through the item's level constraint.
 */
using peldador.MedievalToyWars.ChapterDecoration;
using UnityEngine;

namespace peldador.MedievalToyWars.Store
{
    /// <summary>
    /// The announcement of an unlocked chapter: its title over the chapter's background.
    /// </summary>
    public class ChapterUnlockCard : MonoBehaviour
    {
        private const string PREFAB_PATH = "Prefabs/Store/ChapterUnlockCard";

        [SerializeField]
        private tk2dTextMesh _titleText;

        public static ChapterUnlockCard Create(ChapterStoreItem chapterStoreItem)
        {
            // The prefab at PREFAB_PATH must carry a ChapterUnlockCard component, since the result
            // of GetComponent is used right away.
            ChapterUnlockCard card = ((GameObject)Instantiate(Resources.Load(PREFAB_PATH))).GetComponent<ChapterUnlockCard>();
            card._titleText.text = ChapterDataRetriever.GetTitle(chapterStoreItem.LevelConstraint);
            // Commit pushes the new text into the tk2d mesh so the title actually shows.
            card._titleText.Commit();
            return card;
        }
    }
}

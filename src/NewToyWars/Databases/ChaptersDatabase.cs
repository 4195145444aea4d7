/*
 * Loads a Chapter scriptable object from Resources using only the chapter id, so a
 * GroupIdentification passed in resolves to its chapter's asset. Resources.Load returns null when
 * no asset exists at that path.
 */
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Serializables;
using UnityEngine;

namespace peldador.NewToyWars.Databases
{
    /// <summary>
    /// Loads the chapter assets from Resources/ScriptableObjects/Chapters/{chapter id}.
    /// </summary>
    public static class ChaptersDatabase
    {
        public static Chapter GetChapter(ChapterIdentification chapterIdentification)
        {
            return Resources.Load<Chapter>(string.Format("{0}/{1}/{2}", Folders.ScriptableObjects, Folders.Chapters, chapterIdentification.ChapterId));
        }
    }
}

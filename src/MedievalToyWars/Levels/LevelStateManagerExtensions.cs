/*
 * Decides whether a level is held behind a video by combining chapter data with saved progress.
 * IsLevelVideoLocked asks GetVideoLockedGroup for the level's group. Only the one level in a
 * VideoLockedGroup that sits at its LockedLevelIndex can be locked, and its lock state comes from
 * SaveManagerAdditions. SetIsLevelVideoLocked writes that saved state.
 */
#region Using Directives

using peldador.MedievalToyWars.Serializables;
using peldador.NewToyWars.Databases;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Serializables;
using UnityEngine;

#endregion Using Directives

namespace peldador.MedievalToyWars.Levels
{
    /// <summary>
    /// Helper class for LevelStateManager.
    /// </summary>
    public static class LevelStateManagerExtensions
    {
        /// <summary>
        /// True only when all three hold: the group is a VideoLockedGroup, the level id equals its
        /// LockedLevelIndex, and the save says locked. Every other level returns false without
        /// reading the save.
        /// </summary>
        public static bool IsLevelVideoLocked(LevelIdentification levelIdentification)
        {
            VideoLockedGroup videoLockedGroup = GetVideoLockedGroup(levelIdentification);

            if (videoLockedGroup != null && levelIdentification.LevelId == videoLockedGroup.LockedLevelIndex)
            {
                return SaveManagerAdditions.IsLevelVideoLocked(levelIdentification);
            }

            return false;
        }

        public static void SetIsLevelVideoLocked(LevelIdentification levelIdentification, bool isLocked)
        {
            VideoLockedGroup videoLockedGroup = GetVideoLockedGroup(levelIdentification);

            SaveManagerAdditions.SetIsLevelVideoLocked(levelIdentification, isLocked);
        }

        private static VideoLockedGroup GetVideoLockedGroup(LevelIdentification levelIdentification)
        {
            Group group = ChaptersDatabase.GetChapter(levelIdentification).GetGroup(levelIdentification.GroupId);

            //11/04/2013 fix #698: Bandeira da fase com vídeo está aparecendo em fases sem vídeo.
            return group as VideoLockedGroup;
        }
    }
}

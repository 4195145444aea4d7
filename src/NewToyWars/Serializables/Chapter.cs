namespace peldador.NewToyWars.Serializables
{
    using FullInspector;
    using Levels.Identification;
    using UnityEngine;

    /// <summary>
    /// Asset of one chapter: its groups of levels, in play order.
    /// </summary>
    public class Chapter : BaseScriptableObject
    {
        [SerializeField]
        private Group[] _groups;

        /// <summary>
        /// Throws when groupId is outside the chapter.
        /// </summary>
        public Group GetGroup(int groupId)
        {
            return _groups[groupId];
        }

        /// <summary>
        /// The next level of the group, else the first level of the next group; null after the
        /// chapter's last level.
        /// </summary>
        public LevelIdentification TryGetNextLevel(LevelIdentification levelIdentification)
        {
            if (levelIdentification.LevelId + 1 < GetGroup(levelIdentification.GroupId).QuantityOfLevels)
            {
                return new LevelIdentification(levelIdentification.ChapterId, levelIdentification.GroupId, levelIdentification.LevelId + 1);
            }

            if (levelIdentification.GroupId + 1 < _groups.Length)
            {
                return new LevelIdentification(levelIdentification.ChapterId, levelIdentification.GroupId + 1, 0);
            }

            return null;
        }
    }
}

using System.Collections.Generic;
using peldador.NewToyWars.Databases;
using peldador.NewToyWars.Finance;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Serializables;
using UnityEngine;

namespace peldador.NewToyWars.Map
{
    /// <summary>
    /// Changes the map progress: level states and stars, map element visibility. Each change also
    /// leaves its animation pending for the map.
    /// </summary>
    public static class MapUnlocker
    {
        /// <summary>
        /// Pending map element animations (SaveManager's string animation types).
        /// </summary>
        public const string MAP_ELEMENT_SHOW_ANIMATION = "Show";
        public const string MAP_ELEMENT_UNLOCK_ANIMATION = "Unlock";

        private const string LEVELS_TO_START_PATH = "ScriptableObjects/LevelsToStart";

        /// <summary>
        /// Marks the level Accomplished and keeps its best stars; the stars gained go to the
        /// chapter's currency.
        /// </summary>
        public static LevelFinishResult FinishLevel(LevelIdentification levelIdentification, NumberOfStars numberOfStars)
        {
            var levelState = LevelStateManager.GetLevelState(levelIdentification);

            if (levelState.LevelState != LevelStates.Accomplished)
            {
                // Stars first, so an Accomplished level always has them.
                LevelStateManager.SetNumberOfStars(levelIdentification, numberOfStars);
                LevelStateManager.SetLevelState(levelIdentification, LevelStates.Accomplished);
                SaveManager.SetIsPendingAnimation(levelIdentification, FlagAnimationType.Accomplished, true);
                CurrencyManager.Instance.GetCurrencyFromChapter(levelIdentification).AddValue((int)numberOfStars);
                return LevelFinishResult.FirstTime;
            }

            if (numberOfStars > levelState.NumberOfStars.Value)
            {
                CurrencyManager.Instance.GetCurrencyFromChapter(levelIdentification).AddValue(numberOfStars - levelState.NumberOfStars.Value);
                LevelStateManager.SetNumberOfStars(levelIdentification, numberOfStars);
                SaveManager.SetIsPendingAnimation(levelIdentification, FlagAnimationType.StarUpgrade, true);
                return LevelFinishResult.UpgradeInStars;
            }

            return LevelFinishResult.DidntNeedToUpgrade;
        }

        /// <summary>
        /// Makes the level Available unless its group's constraint still locks it. True when the
        /// level can be played afterwards.
        /// </summary>
        public static bool TryUnlockLevel(LevelIdentification levelIdentification)
        {
            if (LevelStateManager.GetLevelState(levelIdentification).LevelState >= LevelStates.Available)
            {
                return true;
            }

            if (IsLockedByConstraint(levelIdentification))
            {
                return false;
            }

            LevelStateManager.SetLevelState(levelIdentification, LevelStates.Available);
            SaveManager.SetIsPendingAnimation(levelIdentification, FlagAnimationType.Available, true);
            return true;
        }

        /// <summary>
        /// Unlocks the group's first level if it can, and shows the others as Blocked. Returns the
        /// levels that changed.
        /// </summary>
        public static LevelIdentification[] ShowLevelsAndTryUnlockFirstPossible(GroupIdentification groupIdentification)
        {
            var changedLevels = new List<LevelIdentification>();
            var group = ChaptersDatabase.GetChapter(groupIdentification).GetGroup(groupIdentification.GroupId);

            for (int levelId = 0; levelId < group.QuantityOfLevels; levelId++)
            {
                var levelIdentification = new LevelIdentification(groupIdentification.ChapterId, groupIdentification.GroupId, levelId);
                var levelState = LevelStateManager.GetLevelState(levelIdentification).LevelState;

                if (levelId == 0 && levelState < LevelStates.Available && TryUnlockLevel(levelIdentification))
                {
                    changedLevels.Add(levelIdentification);
                    continue;
                }

                if (levelState != LevelStates.Invisible)
                {
                    continue;
                }

                LevelStateManager.SetLevelState(levelIdentification, LevelStates.Blocked);
                SaveManager.SetIsPendingAnimation(levelIdentification, FlagAnimationType.Blocked, true);
                changedLevels.Add(levelIdentification);
            }

            return changedLevels.ToArray();
        }

        /// <summary>
        /// True when the visibility changed.
        /// </summary>
        public static bool SetIsMapElementVisible(MapElementIdentification mapElementIdentification, bool isVisible)
        {
            if (SaveManager.IsMapElementVisible(mapElementIdentification) == isVisible)
            {
                return false;
            }

            SaveManager.SetIsMapElementVisible(mapElementIdentification, isVisible);
            if (isVisible)
            {
                SaveManager.SetIsPendingAnimation(mapElementIdentification, MAP_ELEMENT_SHOW_ANIMATION, true);
            }
            return true;
        }

        public static void UnlockMapElement(MapElementIdentification mapElementIdentification)
        {
            SaveManager.SetIsPendingAnimation(mapElementIdentification, MAP_ELEMENT_UNLOCK_ANIMATION, true);
        }

        /// <summary>
        /// Opens the first group of each chapter and each map element of the LevelsToStart asset,
        /// once per save.
        /// </summary>
        public static void UnlockStartLevelsAndMapElements()
        {
            var levelsToStart = Resources.Load<LevelsToStart>(LEVELS_TO_START_PATH);

            foreach (var chapterIdentification in levelsToStart.IdentificationsToUnlock)
            {
                if (!SaveManager.AlreadyUnlockedStartLevel(chapterIdentification))
                {
                    ShowLevelsAndTryUnlockFirstPossible(new GroupIdentification(chapterIdentification.ChapterId, 0));
                    SaveManager.SetAlreadyUnlockedStartLevel(chapterIdentification, true);
                }
            }

            foreach (var mapElementIdentification in levelsToStart.MapElementsToUnlock)
            {
                if (!SaveManager.AlreadyUnlockedStartMapElement(mapElementIdentification))
                {
                    if (SetIsMapElementVisible(mapElementIdentification, true))
                    {
                        UnlockMapElement(mapElementIdentification);
                    }
                    SaveManager.SetAlreadyUnlockedStartMapElement(mapElementIdentification, true);
                }
            }
        }

        /// <summary>
        /// A group constraint locks the levels from its index on until it is freed.
        /// </summary>
        private static bool IsLockedByConstraint(LevelIdentification levelIdentification)
        {
            var constraint = ChaptersDatabase.GetChapter(levelIdentification).GetGroup(levelIdentification.GroupId).LevelIndexConstraint;
            if (!constraint.HasValue || levelIdentification.LevelId < constraint.Value.Index)
            {
                return false;
            }

            var constraintLevel = new LevelIdentification(levelIdentification.ChapterId, levelIdentification.GroupId, constraint.Value.Index);
            return !SaveManager.IsGroupConstraintFree(constraintLevel);
        }
    }
}

using UnityEngine;
using peldador.Utils.Persistence;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Map;
using peldador.NewToyWars.Serializables;
using peldador.NewToyWars.Databases;
using peldador.NewToyWars.Finance.Shopping;

namespace peldador.NewToyWars
{
    /// <summary>
    /// Maps game state to persistence keys. Booleans are stored as 1 or 0, and any other stored
    /// value reads as false.
    /// </summary>
    public static class SaveManager
    {
        #region Keys
        /// <summary>
        /// Renaming any of these formats orphans values already saved under the old key.
        /// </summary>
        private const string GENERIC_FLAG_ANIMATION_PENDING_IN_LEVEL_KEY_FORMAT = "IsFlagAnimation{0}PendingIn{1}";
        private const string UNLOCKED_START_LEVEL_KEY_FORMAT = "AlreadyUnlockedStartLevel{0}";
        private const string UNLOCKED_START_MAP_ELEMENT_KEY_FORMAT = "AlreadyUnlockedStartMapElement{0}";
        private const string FLAG_TO_FOCUS_KEY = "FlagToFocus";
        private const string ACTUAL_VALUE_OF_CURRENCY_KEY_FORMAT = "ActualValueOfCurrency{0}";
        private const string CURRENCY_GENERATOR_LAST_TIME_USED_KEY_FORMAT = "LastTimeUsed_CurrencyGenerator_{0}";
        private const string MAP_ELEMENT_VISIBLE_KEY_FORMAT = "MapElement_{0}_IsVisible";
        private const string MAP_ELEMENT_ANIMATION_PENDING_KEY_FORMAT = "IsAnimation{0}PendingIn{1}";
        private const string GROUP_CONSTRAINT_KEY_FORMAT = "GroupConstraintIsFree_{0}";
        private const string DURABLE_GOOD_IS_BUYED = "IsGoodBuyed_{0}";
        private const string IS_MUTED_KEY = "IsMuted";
        private const string ACTUAL_VERSION_KEY = "Version";
        #endregion

        #region Methods for keys
        private static string GetLevelIdentifierPart(LevelIdentification levelIdentification)
        {
            // The key text depends on the ToString format of the identification, so changing that
            // format orphans saved values.
            return levelIdentification.ToString();
        }

        private static string GetMapElementPart(MapElementIdentification mapElementIdentification)
        {
            return mapElementIdentification.ToString();
        }

        private static string GetUnlockedStartLevelKey(ChapterIdentification chapterIdentification)
        {
            return string.Format(UNLOCKED_START_LEVEL_KEY_FORMAT, chapterIdentification.ToString());
        }

        private static string GetUnlockedStartMapElementKey(MapElementIdentification mapElementIdentification)
        {
            return string.Format(UNLOCKED_START_MAP_ELEMENT_KEY_FORMAT, mapElementIdentification.ToString());
        }

        private static string GetActualValueOfCurrencyKey(string currencyIdentifier)
        {
            return string.Format(ACTUAL_VALUE_OF_CURRENCY_KEY_FORMAT, currencyIdentifier);
        }

        private static string GetCurrencyGeneratorLastUsedKey(MapElementIdentification currencyGeneratorIdentification)
        {
            return string.Format(CURRENCY_GENERATOR_LAST_TIME_USED_KEY_FORMAT,
                GetMapElementPart(currencyGeneratorIdentification));
        }

        private static string GetMapElementIsVisibleKey(MapElementIdentification mapElementIdentification)
        {
            return string.Format(MAP_ELEMENT_VISIBLE_KEY_FORMAT, GetMapElementPart(mapElementIdentification));
        }

        private static string GetGroupConstraintKey(LevelIdentification levelIdentification)
        {
            // string.Format calls ToString on the identification, so the result is the same as
            // GetLevelIdentifierPart.
            return string.Format(GROUP_CONSTRAINT_KEY_FORMAT, levelIdentification);
        }

        private static string GetPendingAnimationKey(LevelIdentification levelIdentification, FlagAnimationType flagAnimationType)
        {
            // The animation type goes first and the level second, matching the order of the
            // placeholders.
            return string.Format(GENERIC_FLAG_ANIMATION_PENDING_IN_LEVEL_KEY_FORMAT, flagAnimationType, levelIdentification);
        }

        private static string GetPendingAnimationKey(MapElementIdentification mapElementIdentification, string mapElementAnimationsType)
        {
            return string.Format(MAP_ELEMENT_ANIMATION_PENDING_KEY_FORMAT, mapElementAnimationsType, mapElementIdentification);
        }

        private static string GetDurableGoodIsBuyedKey(DurableGood durableGood)
        {
            return string.Format(DURABLE_GOOD_IS_BUYED, durableGood.GetIdentification());
        }
        #endregion

        #region Getters
        /// <summary>
        /// Gets the identification of the first flag charged in the focus.
        /// </summary>
        /// <returns>The identification of the first flag charged in the focus.</returns>
        public static LevelIdentification GetFlagToFocus()
        {
            // When nothing is saved, the level with identification (0, 0, 0) is returned.
            var flagToFocus = PersistenceBridge.PersistenceManager.GetString(FLAG_TO_FOCUS_KEY, 
                new LevelIdentification(0, 0, 0).ToString());

            return LevelIdentification.FromStringValue(flagToFocus);
        }
        /// <summary>
        /// Gets if already unlocked all chapters, in the chapters start, sent as parameter.
        /// </summary>
        /// <param name="chapterIdentification">The chapter to check in unlocked chapters dictionary.</param>
        /// <returns>True if already unlocked all chapters, in the chapters start, sent as parameter; otherwise, false.</returns>
        public static bool AlreadyUnlockedStartLevel(ChapterIdentification chapterIdentification)
        {
            return (PersistenceBridge.PersistenceManager.GetInt32(GetUnlockedStartLevelKey(chapterIdentification), 0) == 1);
        }
        /// <summary>
        /// Gets if already unlocked all map elements, in the map elements start, sent as parameter.
        /// </summary>
        /// <param name="mapElementIdentification">The map element to check in unlocked map elements dictionary.</param>
        /// <returns>True if already unlocked all map elements, in the map elements start, sent as parameter; otherwise, false.</returns>
        public static bool AlreadyUnlockedStartMapElement(MapElementIdentification mapElementIdentification)
        {
            return (PersistenceBridge.PersistenceManager.GetInt32(GetUnlockedStartMapElementKey(mapElementIdentification), 0) == 1);
        }
        /// <summary>
        /// Get the value of the currency of the save.
        /// </summary>
        /// <param name="currencyIdentifier">Identifier of currency.</param>
        /// <returns>The value.</returns>
        public static float GetValueOfCurrency(string currencyIdentifier)
        {
            return PersistenceBridge.PersistenceManager.GetFloat(GetActualValueOfCurrencyKey(currencyIdentifier), 0f);
        }
        /// <summary>
        /// Gets if the map element is visible.
        /// </summary>
        /// <param name="mapElementIdentification">The map element identification to be evaluated.</param>
        /// <returns>True if the map element is visible; otherwise, false.</returns>
        public static bool IsMapElementVisible(MapElementIdentification mapElementIdentification)
        {
            // When nothing is saved, the visibility falls back to the database default for this
            // element.
            var mapElementSerializable = MapElementsDatabase.Instance.Entries[mapElementIdentification];
            
            return (PersistenceBridge.PersistenceManager.GetInt32(GetMapElementIsVisibleKey(mapElementIdentification),
                mapElementSerializable.DefaultVisibilityState ? 1 : 0) == 1);
        }
        /// <summary>
        /// Gets the last time used the currency generator.
        /// </summary>
        /// <param name="currencyGeneratorIdentification">The identification of the currency generator.</param>
        /// <returns>The last time used of the currency generator.</returns>
        public static long GetLastTimeUsedCurrencyGenerator(MapElementIdentification currencyGeneratorIdentification)
        {
            // Ticks are stored as a string so the full long value survives, which a float would
            // not keep.
            var ticksString = PersistenceBridge.PersistenceManager.GetString(
                GetCurrencyGeneratorLastUsedKey(currencyGeneratorIdentification), 0L.ToString());
            
            long lastTime;
            // When parsing fails, TryParse sets lastTime to 0, so the result is 0.
            long.TryParse(ticksString, out lastTime);

            return lastTime;
        }
        /// <summary>
        /// Gets if a group constraint is free.
        /// </summary>
        /// <param name="levelIdentification">The whole group constraint level.</param>
        /// <returns>True if the group constraint is free; otherwise, false.</returns>
        public static bool IsGroupConstraintFree(LevelIdentification levelIdentification)
        {
            return (PersistenceBridge.PersistenceManager.GetInt32(GetGroupConstraintKey(levelIdentification), 0) == 1);
        }
        /// <summary>
        /// Gets if the durable good has beed buyed.
        /// </summary>
        /// <param name="durableGood">The durable good to check.</param>
        /// <returns>True if the durable good has been buyed; otherwise, false.</returns>
        public static bool IsDurableGoodBuyed(DurableGood durableGood)
        {
            return (PersistenceBridge.PersistenceManager.GetInt32(GetDurableGoodIsBuyedKey(durableGood), 0) == 1);
        }
        /// <summary>
        /// Returns if the game is muted.
        /// </summary>
        /// <returns>True if the game is muted; otherwise, false.</returns>
        public static bool IsMuted()
        {
            return (PersistenceBridge.PersistenceManager.GetInt32(IS_MUTED_KEY, 0) == 1);
        }
        /// <summary>
        /// Gets the save version.
        /// </summary>
        /// <returns>The save version.</returns>
        public static float GetVersion()
        {
            // When no version is saved, this returns the current bundle version. Use
            // HasVersionSetted to tell the two cases apart.
            return PersistenceBridge.PersistenceManager.GetFloat(ACTUAL_VERSION_KEY, 
                BundleIdentifierDatabase.Instance.Entries.Version);
        }
        #endregion

        #region Setters
        /// <summary>
        /// Sets the first flag charged in the focus.
        /// </summary>
        /// <param name="levelIdentification"></param>
        public static void SetFlagToFocus(LevelIdentification levelIdentification)
        {
            PersistenceBridge.PersistenceManager.SetString(FLAG_TO_FOCUS_KEY, levelIdentification.ToString());
        }
        /// <summary>
        /// Sets if already unlocked all chapter, in the chapters start, sent as parameter.
        /// </summary>
        /// <param name="chapterIdentification">The chapter to set in unlocked chapters dictionary.</param>
        /// <param name="unlocked">New value for unlocked status in unlocked chapters dictionary.</param>
        public static void SetAlreadyUnlockedStartLevel(ChapterIdentification chapterIdentification, bool unlocked)
        {
            PersistenceBridge.PersistenceManager.SetInt32(GetUnlockedStartLevelKey(chapterIdentification), unlocked ? 1 : 0);
        }
        /// <summary>
        /// Sets if already unlocked all map elements, in the map elements start, sent as parameter.
        /// </summary>
        /// <param name="mapElementIdentification">The map element to set in unlocked map elements dictionary.</param>
        /// <param name="unlocked">New value for unlocked status in unlocked chapters dictionary.</param>
        public static void SetAlreadyUnlockedStartMapElement(MapElementIdentification mapElementIdentification, bool unlocked)
        {
            PersistenceBridge.PersistenceManager.SetInt32(GetUnlockedStartMapElementKey(mapElementIdentification), unlocked ? 1 : 0);
        }
        /// <summary>
        /// Sets the value of the currency of the save.
        /// </summary>
        /// <param name="currencyIdentifier">Identifier of the currency.</param>
        /// <param name="value">New value for the currency.</param>
        public static void SetValueOfCurrency(string currencyIdentifier, float value)
        {
            PersistenceBridge.PersistenceManager.SetFloat(GetActualValueOfCurrencyKey(currencyIdentifier), value);
        }
        /// <summary>
        /// Sets if the map element is visible.
        /// </summary>
        /// <param name="mapElementIdentification">The map element identification to be set.</param>
        /// <param name="isVisible">New value to indicates if the map element is visible.</param>
        public static void SetIsMapElementVisible(MapElementIdentification mapElementIdentification, bool isVisible)
        {
            PersistenceBridge.PersistenceManager.SetInt32(GetMapElementIsVisibleKey(mapElementIdentification), isVisible ? 1 : 0);
        }
        /// <summary>
        /// Sets the last time used the currency generator.
        /// </summary>
        /// <param name="currencyGeneratorIdentification">The identification of the currency generator.</param>
        /// <param name="ticks">The ticks of the last used.</param>
        public static void SetLastTimeUsedCurrencyGenerator(MapElementIdentification currencyGeneratorIdentification, long ticks)
        {
            PersistenceBridge.PersistenceManager.SetString(
                GetCurrencyGeneratorLastUsedKey(currencyGeneratorIdentification), ticks.ToString());
        }
        /// <summary>
        /// Sets if a group constraint is free.
        /// </summary>
        /// <param name="levelIdentification">The whole group constraint level.</param>
        /// <param name="isFree">New value indicating if the group constraint is free.</param>
        public static void SetGroupConstraintFree(LevelIdentification levelIdentification, bool isFree)
        {
            PersistenceBridge.PersistenceManager.SetInt32(GetGroupConstraintKey(levelIdentification), isFree ? 1 : 0);
        }
        /// <summary>
        /// Sets if the durable good has buyed or not.
        /// </summary>
        /// <param name="durableGood">The durable good to set as buyed or not.</param>
        /// <param name="isBuyed">True if the durable good has buyed.</param>
        public static void SetDurableGoodBuyed(DurableGood durableGood, bool isBuyed)
        {
            PersistenceBridge.PersistenceManager.SetInt32(GetDurableGoodIsBuyedKey(durableGood), isBuyed ? 1 : 0);
        }
        /// <summary>
        /// Gets if the animation of a flag is pending.
        /// </summary>
        /// <param name="levelIdentification">The identification of the level.</param>
        /// <param name="flagAnimationType">The animation type flag associated to the animation.</param>
        /// <returns>True if the animation is pending; otherwise, false.</returns>
        public static bool IsPendingAnimation(LevelIdentification levelIdentification, FlagAnimationType flagAnimationType)
        {
            return (PersistenceBridge.PersistenceManager.GetInt32(GetPendingAnimationKey(levelIdentification, flagAnimationType), 0) == 1);
        }
        /// <summary>
        /// Gets if the animation of a map element is pending.
        /// </summary>
        /// <param name="mapElementIdentification">The identification of the map element.</param>
        /// <param name="mapElementAnimationsType">The animation type associated to the animation.</param>
        /// <returns>True if the animation is pending; otherwise, false.</returns>
        public static bool IsPendingAnimation(MapElementIdentification mapElementIdentification, string mapElementAnimationsType)
        {
            return (PersistenceBridge.PersistenceManager.GetInt32(GetPendingAnimationKey(mapElementIdentification, mapElementAnimationsType), 0) == 1);
        }
        /// <summary>
        /// Sets if the animation of a flag is pending.
        /// </summary>
        /// <param name="levelIdentification">The identification of the level.</param>
        /// <param name="flagAnimationType">The animation type flag associated to the animation that you want to set the pendency.</param>
        /// <param name="isPending">True to set as true the flag of pending.</param>
        public static void SetIsPendingAnimation(LevelIdentification levelIdentification, FlagAnimationType flagAnimationType, bool isPending)
        {
            var key = GetPendingAnimationKey(levelIdentification, flagAnimationType);
            if (isPending)
            {
                PersistenceBridge.PersistenceManager.SetInt32(key, 1);
            }
            else
            {
                // Clearing deletes the key instead of writing 0. Reads still give false through
                // the default of 0.
                PersistenceBridge.PersistenceManager.DeleteKey(key);
            }
        }
        /// <summary>
        /// Sets if the animation of a map element is pending.
        /// </summary>
        /// <param name="mapElementIdentification">The identification of the map element.</param>
        /// <param name="mapElementAnimationsType">The animation type associated to the animation that you want to set the pendency</param>
        /// <param name="isPending">True to set as true the flag of pending</param>
        public static void SetIsPendingAnimation(MapElementIdentification mapElementIdentification, string mapElementAnimationsType, bool isPending)
        {
            var key = GetPendingAnimationKey(mapElementIdentification, mapElementAnimationsType);
            if (isPending)
            {
                PersistenceBridge.PersistenceManager.SetInt32(key, 1);
            }
            else
            {
                // Deleted for the same reason as the flag overload, and reads give false
                // afterwards.
                PersistenceBridge.PersistenceManager.DeleteKey(key);
            }
        }
        /// <summary>
        /// Sets if the game is muted.
        /// </summary>
        /// <param name="isMuted">True if the game needs to be muted.</param>
        public static void SetIsMuted(bool isMuted)
        {
            PersistenceBridge.PersistenceManager.SetInt32(IS_MUTED_KEY, isMuted ? 1 : 0);
        }
        /// <summary>
        /// Sets the save version.
        /// </summary>
        /// <param name="version">The save version.</param>
        public static void SetVersion(float version)
        {
            PersistenceBridge.PersistenceManager.SetFloat(ACTUAL_VERSION_KEY, version);
        }
        #endregion

        #region Other
        /// <summary>
        /// Returns if the version is setted.
        /// </summary>
        /// <returns>True if the version is setted; otherwise, false.</returns>
        public static bool HasVersionSetted()
        {
            // This is the only way to know whether the version was really saved, since GetVersion
            // never reports a missing key.
            return PersistenceBridge.PersistenceManager.HasKey(ACTUAL_VERSION_KEY);
        }
        #endregion
    }
}

/*
 * Stores each level's state and star count as integers in PersistenceBridge's persistence manager,
 * under keys built from the level identification. Every write is also forwarded to the notifier
 * set by Initialize. Reads rebuild a LevelStateInfo from the stored values. Writes store first and
 * notify second, so a notifier that reads back sees the new value; with no notifier set, writes
 * are stored without notice.
 */
using peldador.NewToyWars.Levels.Identification;

namespace peldador.NewToyWars.Levels
{
    /// <summary>
    /// Saves each level's state and stars, and tells the notifier of every change.
    /// </summary>
    public static class LevelStateManager
    {
        private const string LEVEL_STATE_KEY_FORMAT = "LevelState{0}";
        private const string LEVEL_STARS_KEY_FORMAT = "LevelStars{0}";

        private static ILevelStateNotifier _sLevelStateNotifier;

        /// <summary>
        /// Called by the start; a later call replaces the notifier.
        /// </summary>
        public static void Initialize(ILevelStateNotifier levelStateNotifier)
        {
            _sLevelStateNotifier = levelStateNotifier;
        }

        /// <summary>
        /// A level never saved is Invisible with no stars.
        /// </summary>
        public static LevelStateInfo GetLevelState(LevelIdentification levelIdentification)
        {
            var persistenceManager = PersistenceBridge.PersistenceManager;
            var levelState = (LevelStates) persistenceManager.GetInt32(GetLevelStateKey(levelIdentification), (int) LevelStates.Invisible);
            var starsKey = GetLevelStarsKey(levelIdentification);
            NumberOfStars? numberOfStars = null;
            // The star count stays null unless its key exists, which separates a level that was
            // never scored from one with a saved count; the 0 default is never reached here.
            if (persistenceManager.HasKey(starsKey))
            {
                numberOfStars = (NumberOfStars) persistenceManager.GetInt32(starsKey, 0);
            }

            return new LevelStateInfo(levelState, numberOfStars);
        }

        public static void SetLevelState(LevelIdentification levelIdentification, LevelStates levelState)
        {
            PersistenceBridge.PersistenceManager.SetInt32(GetLevelStateKey(levelIdentification), (int) levelState);
            if (_sLevelStateNotifier != null)
            {
                _sLevelStateNotifier.OnSetState(levelIdentification, levelState);
            }
        }

        public static void SetNumberOfStars(LevelIdentification levelIdentification, NumberOfStars numberOfStars)
        {
            PersistenceBridge.PersistenceManager.SetInt32(GetLevelStarsKey(levelIdentification), (int) numberOfStars);
            if (_sLevelStateNotifier != null)
            {
                _sLevelStateNotifier.OnSetStars(levelIdentification, numberOfStars);
            }
        }

        private static string GetLevelStateKey(LevelIdentification levelIdentification)
        {
            // The key appends the identification's ToString text to "LevelState", so two
            // identifications with the same text share one key.
            return string.Format(LEVEL_STATE_KEY_FORMAT, levelIdentification);
        }

        private static string GetLevelStarsKey(LevelIdentification levelIdentification)
        {
            return string.Format(LEVEL_STARS_KEY_FORMAT, levelIdentification);
        }
    }
}

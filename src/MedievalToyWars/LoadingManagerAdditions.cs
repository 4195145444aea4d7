using peldador.NewToyWars.Levels.Identification;

namespace peldador.MedievalToyWars
{
    /// <summary>
    /// What the game remembers of the scenes it loaded, for this run only.
    /// </summary>
    public static class LoadingManagerAdditions
    {
        private static LevelIdentification sHigherLevelPlayed;

        /// <summary>
        /// The highest level whose scene was loaded; null before any.
        /// </summary>
        public static LevelIdentification HigherLevelPlayed
        {
            get { return sHigherLevelPlayed; }
        }

        internal static void OnLevelLoaded(LevelIdentification levelIdentification)
        {
            if (levelIdentification != null && (sHigherLevelPlayed == null || sHigherLevelPlayed < levelIdentification))
            {
                sHigherLevelPlayed = levelIdentification;
            }
        }
    }
}

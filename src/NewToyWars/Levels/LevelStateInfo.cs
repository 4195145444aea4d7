namespace peldador.NewToyWars.Levels
{
    /// <summary>
    /// A level's saved state, and its best stars once it has been accomplished.
    /// </summary>
    public struct LevelStateInfo
    {
        private LevelStates _mLevelState;
        private NumberOfStars? _mNumberOfStars;

        public LevelStateInfo(LevelStates levelState, NumberOfStars? numberOfStars)
        {
            _mLevelState = levelState;
            _mNumberOfStars = numberOfStars;
        }

        public LevelStates LevelState { get { return _mLevelState; } }
        /// <summary>
        /// Null while the level has no stars saved.
        /// </summary>
        public NumberOfStars? NumberOfStars { get { return _mNumberOfStars; } }
    }
}

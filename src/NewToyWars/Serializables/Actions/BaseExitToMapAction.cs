using UnityEngine;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Levels;

namespace peldador.NewToyWars.Serializables.Actions
{
    /// <summary>
    /// Base serializable class for actions that need to exit to map at the finish of level.
    /// </summary>
    public abstract class BaseExitToMapAction : ILevelCompletedAction
    {
        private bool _mNeedsToExit;

        [HideInInspector]
        public bool NeedsToExit
        {
            get { return _mNeedsToExit; }
        }

        public void Run(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult)
        {
            // The flag is overwritten on every Run, so it reflects only the latest run.
            _mNeedsToExit = TryRun(currentLevelIdentification, levelFinishResult);
        }

        protected abstract bool TryRun(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult);
    }
}

/*
 * Reveals and unlocks the configured map element after a level, ignoring the finish result.
 * SetIsMapElementVisible is called first; only when it returns true is the element unlocked and an
 * exit to map requested.
 */
using UnityEngine;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Map;

namespace peldador.NewToyWars.Serializables.Actions
{
    public class OpenMapElementAction : BaseExitToMapAction
    {
        [SerializeField]
        private MapElementIdentification _mapElementToUnlock;

        public MapElementIdentification MapElementToUnlock
        {
            get { return _mapElementToUnlock; }
        }

        protected override bool TryRun(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult)
        {
            if (MapUnlocker.SetIsMapElementVisible(_mapElementToUnlock, true))
            {
                MapUnlocker.UnlockMapElement(_mapElementToUnlock);
                return true;
            }

            return false;
        }
    }
}

/*
 * Ignores the finish result and asks MapUnlocker to show the configured group. An exit to map is
 * requested only when the returned array is non-empty.
 */
using UnityEngine;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Map;

namespace peldador.NewToyWars.Serializables.Actions
{
    public class OpenGroupAction : BaseExitToMapAction
    {
        [SerializeField]
        private GroupIdentification _group;

        protected override bool TryRun(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult)
        {
            return MapUnlocker.ShowLevelsAndTryUnlockFirstPossible(_group).Length > 0;
        }
    }
}

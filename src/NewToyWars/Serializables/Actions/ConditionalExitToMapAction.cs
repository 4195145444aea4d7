/*
 * Guards another exit-to-map action with a conditional. The inner action runs only when the
 * conditional holds, and this action then requests exit exactly when the inner one does. When the
 * conditional fails, nothing runs and no exit is requested.
 */
using UnityEngine;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Levels;

namespace peldador.NewToyWars.Serializables.Actions
{
    public class ConditionalExitToMapAction : BaseExitToMapAction
    {
        [SerializeField]
        private BaseConditional _conditional;
        [SerializeField]
        private BaseExitToMapAction _exitToMapAction;

        protected override bool TryRun(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult)
        {
            if (_conditional.Evaluate(currentLevelIdentification, levelFinishResult))
            {
                _exitToMapAction.Run(currentLevelIdentification, levelFinishResult);
                // NeedsToExit is read after Run because Run is what sets it.
                return _exitToMapAction.NeedsToExit;
            }

            return false;
        }
    }
}

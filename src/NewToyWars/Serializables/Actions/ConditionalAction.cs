using UnityEngine;
using peldador.NewToyWars.Levels.Identification;

namespace peldador.NewToyWars.Serializables.Actions
{
    /// <summary>
    /// A conditional action evaluates a conditional and runs its action only when the conditional is achieved.
    /// </summary>
    public class ConditionalAction : ILevelCompletedAction
    {
        [SerializeField]
        private BaseConditional _conditional;
        [SerializeField]
        private ILevelCompletedAction _action;

        public void Run(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult)
        {
            // The inner action runs only when the conditional holds. Otherwise nothing changes.
            if (_conditional.Evaluate(currentLevelIdentification, levelFinishResult))
            {
                _action.Run(currentLevelIdentification, levelFinishResult);
            }
        }
    }
}

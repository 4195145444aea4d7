/*
 * A conditional on a fixed level chosen in the inspector, not on the level passed to Evaluate.
 */
using peldador.NewToyWars;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Serializables.Actions;
using UnityEngine;

namespace peldador.MedievalToyWars.Serializables.Actions
{
    public class IsLevelUnlockedConditional : BaseConditional
    {
        [SerializeField]
        private LevelIdentification _level;

        public override bool Evaluate(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult)
        {
            var state = LevelStateManager.GetLevelState(_level).LevelState;
            // This compares enum values, so Unlocked and any state with a higher underlying value
            // count as true.
            return state >= LevelStates.Unlocked;
        }
    }
}

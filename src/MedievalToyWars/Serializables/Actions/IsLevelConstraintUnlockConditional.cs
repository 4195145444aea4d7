/*
 * A conditional that is true when the save data reports the inspector-chosen group constraint as
 * free; the current level and finish result passed to Evaluate play no part.
 */
using peldador.NewToyWars;
using peldador.NewToyWars.Attributes;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Serializables.Actions;
using UnityEngine;

namespace peldador.MedievalToyWars.Serializables.Actions
{
    public class IsLevelConstraintUnlockConditional : BaseConditional
    {
        [SerializeField]
        [LevelConstraint]
        private LevelIdentification _constraint;

        public override bool Evaluate(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult)
        {
            return SaveManager.IsGroupConstraintFree(_constraint);
        }
    }
}

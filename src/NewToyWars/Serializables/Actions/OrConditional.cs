/*
 * Returns true at the first child conditional that holds, evaluating them in array order and
 * skipping the rest. If none holds, or the array is empty, the result is false.
 */
using System;
using UnityEngine;
using peldador.NewToyWars.Levels.Identification;

namespace peldador.NewToyWars.Serializables.Actions
{
    /// <summary>
    /// Serializable class for a "Or" conditional serialization.
    /// </summary>
    public sealed class OrConditional : BaseConditional
    {
        [SerializeField]
        private BaseConditional[] _conditionals;

        public override bool Evaluate(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult)
        {
            foreach (var conditional in _conditionals)
            {
                if (conditional.Evaluate(currentLevelIdentification, levelFinishResult))
                {
                    return true;
                }
            }

            return false;
        }
    }
}

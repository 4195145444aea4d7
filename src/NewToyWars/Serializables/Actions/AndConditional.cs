/*
 * Evaluates the child conditionals in array order and returns false at the first one that fails,
 * so later ones are never evaluated. An empty array yields true.
 */
using UnityEngine;
using peldador.NewToyWars.Levels.Identification;

namespace peldador.NewToyWars.Serializables.Actions
{
    /// <summary>
    /// Serializable class for a "And" conditional serialization.
    /// </summary>
    public sealed class AndConditional : BaseConditional
    {
        [SerializeField]
        private BaseConditional[] _conditionals;

        public override bool Evaluate(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult)
        {
            foreach (var conditional in _conditionals)
            {
                if (!conditional.Evaluate(currentLevelIdentification, levelFinishResult))
                {
                    return false;
                }
            }

            return true;
        }
    }
}

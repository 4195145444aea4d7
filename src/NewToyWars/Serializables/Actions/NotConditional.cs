/*
 * Inverts one child conditional: Evaluate passes the level identification and finish result
 * through and negates the answer, so it can be nested inside And and Or conditionals.
 */
using System;
using UnityEngine;
using peldador.NewToyWars.Levels.Identification;

namespace peldador.NewToyWars.Serializables.Actions
{
    /// <summary>
    /// Serializable class for a "Not" conditional serialization.
    /// </summary>
    public sealed class NotConditional : BaseConditional
    {
        [SerializeField]
        private BaseConditional _conditional;

        public override bool Evaluate(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult)
        {
            return !_conditional.Evaluate(currentLevelIdentification, levelFinishResult);
        }
    }
}

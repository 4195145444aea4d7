using UnityEngine;
using peldador.NewToyWars.Levels.Identification;

namespace peldador.NewToyWars.Serializables.Actions
{
    /// <summary>
    /// Base class for a conditional serializable class.
    /// </summary>
    public abstract class BaseConditional
    {
        /// <summary>
        /// Evaluates the conditional and returns true if the conditional was achieved or false if the conditional wasn't achieved.
        /// </summary>
        /// <param name="currentLevelIdentification">Identification of the current level.</param>
        /// <param name="levelFinishResult">The actual finish result of the level.</param>
        /// <returns>True if the conditional was achieved or false if the conditional wasn't achieved.</returns>
        public abstract bool Evaluate(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult);
    }
}

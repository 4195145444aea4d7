/*
 * A conditional that ignores both the level and the finish result and evaluates to true in every
 * case.
 */
using peldador.NewToyWars;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Serializables.Actions;

namespace peldador.MedievalToyWars.Serializables.Actions
{
    public class IsFreeGameConditional : BaseConditional
    {
        public override bool Evaluate(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult)
        {
            return true;
        }
    }
}

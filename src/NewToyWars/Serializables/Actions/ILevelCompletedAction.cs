/*
 * Runs an action when a level completes, given the level and its finish result.
 */
using peldador.NewToyWars.Levels.Identification;

namespace peldador.NewToyWars.Serializables.Actions
{
    public interface ILevelCompletedAction
    {
        void Run (LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult);
    }
}

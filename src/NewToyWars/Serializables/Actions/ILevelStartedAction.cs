/*
 * Runs with a level controller at start and is called again through OnLevelEnded.
 */
using peldador.NewToyWars.Levels;

namespace peldador.NewToyWars.Serializables.Actions
{
    public interface ILevelStartedAction
    {
        void Run (BaseLevelController baseLevelController);
        void OnLevelEnded (BaseLevelController baseLevelController);
    }
}

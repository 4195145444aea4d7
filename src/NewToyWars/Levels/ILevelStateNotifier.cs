/*
 * Receives a level's new star count and new state, each tagged with the level's identification.
 */
using peldador.NewToyWars.Levels.Identification;

namespace peldador.NewToyWars.Levels
{
    public interface ILevelStateNotifier
	{
		void OnSetStars (LevelIdentification levelIdentification, NumberOfStars numberOfStars);
		void OnSetState (LevelIdentification levelIdentification, LevelStates levelState);
	}
}

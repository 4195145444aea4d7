/*
 * Keeps the saved highest available level in step with level state changes. It is raised when a
 * later level becomes available and cleared when that same level is accomplished; star changes are
 * ignored.
 */
using peldador.NewToyWars;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Identification;

namespace peldador.MedievalToyWars.Levels {
	public class DefaultLevelStateNotifier : ILevelStateNotifier {
		
		#region Delegates

		public void OnSetStars(LevelIdentification levelIdentification, NumberOfStars numberOfStars) { }

		public void OnSetState(LevelIdentification levelIdentification, LevelStates levelState) {
			var higherAvailableLevel = SaveManagerAdditions.GetHigherAvailableLevel();

			switch (levelState) {
				case LevelStates.Accomplished:
					// The record is also cleared when nothing is stored, so it stays null in that
					// case.
					if (higherAvailableLevel == null || higherAvailableLevel.Equals(levelIdentification)) {
						SaveManagerAdditions.SetHigherAvailableLevel(null);
					}
					break;
				case LevelStates.Available:
					if (higherAvailableLevel == null || higherAvailableLevel < levelIdentification) {
						SaveManagerAdditions.SetHigherAvailableLevel(levelIdentification);
					}
					break;
			}
		}

		#endregion
	}
}

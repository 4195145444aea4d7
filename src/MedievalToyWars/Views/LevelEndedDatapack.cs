/*
 * Immutable record of a finished level's result: the level, whether it was won, the stars earned
 * if any, and the level to go to next. Every value is set once in the constructor.
 */
using peldador.NewToyWars;
using peldador.NewToyWars.Levels.Identification;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// How a level ended, as BaseLevelController.OnEndGame tells it, for LevelEndedView.
	/// </summary>
	public class LevelEndedDatapack
	{
		public LevelEndedDatapack(LevelIdentification level, bool won, NumberOfStars? numberOfStars, LevelIdentification nextLevelToGo)
		{
			Level = level;
			Won = won;
			NumberOfStars = numberOfStars;
			NextLevelToGo = nextLevelToGo;
		}

		public LevelIdentification Level { get; private set; }

		public bool Won { get; private set; }

		/// <summary>
		/// Nullable, so a result can carry no star count at all.
		/// </summary>
		public NumberOfStars? NumberOfStars { get; private set; }

		public LevelIdentification NextLevelToGo { get; private set; }
	}
}

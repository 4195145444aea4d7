/*
 * Sets the saved flag that allows a video reward after a win. Other finish results leave the flag
 * as it is, and nothing here clears it.
 */
using peldador.NewToyWars;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Serializables.Actions;

namespace peldador.MedievalToyWars.Serializables.Actions
{
    public class UnlockVideoRewardAction : ILevelCompletedAction
    {
        public void Run(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult)
        {
            if (levelFinishResult == LevelFinishResult.Win)
            {
                SaveManagerAdditions.SetCanShowVideoReward(true);
            }
        }
    }
}

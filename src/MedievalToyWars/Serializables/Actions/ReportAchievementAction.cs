/*
 * Reports the inspector-chosen achievement to the social network every time the level-completed
 * action runs. The finish result is not checked, so a loss reports the achievement as well.
 */
using peldador.MedievalToyWars.GamingSocialNetwork;
using peldador.NewToyWars;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Serializables.Actions;
using UnityEngine;

namespace peldador.MedievalToyWars.Serializables.Actions
{
    public class ReportAchievementAction : ILevelCompletedAction
    {
        [SerializeField]
        private Achievements _achievement;

        public void Run(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult)
        {
            SocialNetwork.ReportAchievement(_achievement);
        }
    }
}

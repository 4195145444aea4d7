/*
 * Starts a tutorial when a level begins and clears its pending flag after a win. Run subscribes
 * OnEndGame to the level controller and records whether the tutorial was needed. OnLevelEnded must
 * later be called with the same controller to unsubscribe. The mShowedTutorial field carries that
 * recorded need from Run to OnEndGame.
 */
using peldador.MedievalToyWars.Skins;
using peldador.MedievalToyWars.TutorialSystem;
using peldador.MedievalToyWars.Views;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Serializables.Actions;
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.MedievalToyWars.Serializables.Actions
{
    public class PlayTutorialAction : ILevelStartedAction
    {
        [SerializeField]
        private Tutorials _tutorialToPlay;

        private bool mShowedTutorial;

        [HideInInspector]
        public Tutorials TutorialToPlay
        {
            get { return _tutorialToPlay; }
            set { _tutorialToPlay = value; }
        }

        [HideInInspector]
        public bool NeedsToPlayTutorial
        {
            get
            {
                return TutorialManager.NeedsToPlayTutorial(_tutorialToPlay);
            }
        }


        public void Run(BaseLevelController baseLevelController)
        {
            baseLevelController.OnEndGame += OnEndGame;
            // The need is recorded before the retry check, so a win clears the tutorial flag even
            // when the view was not opened on this attempt.
            mShowedTutorial = NeedsToPlayTutorial;
            if (mShowedTutorial)
            {
                // The view opens when the retry counter is still zero or when IsCounterReached
                // reports that the counter has reached its threshold.
                if (RetryCounters.LevelRetryCounter.GetCounter("RETRIES_TO_SHOW_TUTORIAL_COUNTER") == 0 || RetryCounters.LevelRetryCounter.IsCounterReached("RETRIES_TO_SHOW_TUTORIAL_COUNTER", true))
                {
                    var tutorialView = ViewLoader.Instance.LoadView(ViewsNames.TutorialView);
                    LayerManager.Instance.AddLayerOnTop(tutorialView, true, new TutorialDatapack(_tutorialToPlay), false, false);
                }
            }
        }

        void OnEndGame(bool won, NewToyWars.NumberOfStars? numberOfStars, NewToyWars.Levels.Identification.LevelIdentification nextLevelToGo)
        {
            if (won && mShowedTutorial)
            {
                // The tutorial is marked done only when the player wins and a need was recorded;
                // after a loss it stays pending for the next level start.
                TutorialManager.SetNeedsToPlayTutorial(_tutorialToPlay, false);
            }
        }

        public void OnLevelEnded(BaseLevelController baseLevelController)
        {
            baseLevelController.OnEndGame -= OnEndGame;
        }
    }
}

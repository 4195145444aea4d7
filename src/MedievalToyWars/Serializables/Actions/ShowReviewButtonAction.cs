/*
 * After a win, sets the saved flag that requests the review button, unless reviews should never be
 * offered or the flag is already set. Any other finish result changes nothing.
 */
using peldador.NewToyWars;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Serializables.Actions;
using UnityEngine;

namespace peldador.MedievalToyWars.Serializables.Actions
{
    public class ShowReviewButtonAction : ILevelCompletedAction
    {
        public void Run(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult)
        {
            if (levelFinishResult == LevelFinishResult.Win)
            {
                if (!SaveManagerAdditions.ShouldNeverOfferReview() && !SaveManagerAdditions.NeedsToShowReviewButton())
                {
                    SaveManagerAdditions.SetNeedsToShowReviewButton(true);
                }
            }
        }
    }
}

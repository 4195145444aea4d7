/*
 * Yields a review prompt for the current level unless reviews should never be offered or a review
 * was already offered in that level.
 */
using System.Collections;
using System.Collections.Generic;
using peldador.MedievalToyWars.Messaging;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Messaging;
using peldador.NewToyWars.Serializables.Actions;
using UnityEngine;

namespace peldador.MedievalToyWars.Serializables.Actions
{
    public class ShowReviewMessageAction : BaseAddMessageWhenUnlockLevelAction
    {
        [SerializeField]
        private bool _showNeverButton = true;

        protected override IEnumerable<BaseMessage> CreateMessage(LevelIdentification currentLevelIdentification)
        {
            if (!SaveManagerAdditions.ShouldNeverOfferReview() && !SaveManagerAdditions.OfferedReviewInLevel(currentLevelIdentification))
            {
                yield return new ShowReviewMessage(currentLevelIdentification, _showNeverButton);
            }
        }
    }
}

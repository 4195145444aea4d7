/*
 * Extends the group-opening action so that a successful open also queues an interstitial message
 * on the map message central. The base result is returned unchanged in either case.
 */
using System;
using peldador.MedievalToyWars.Messaging;
using peldador.NewToyWars;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Messaging;
using peldador.NewToyWars.Serializables.Actions;

namespace peldador.MedievalToyWars.Serializables.Actions
{
    public class OpenGroupAndShowInterstitialAction : OpenGroupAction
    {
        /// <summary>
        /// Kept as a static field so every run reuses one predicate instance instead of creating a
        /// new lambda.
        /// </summary>
        private static Predicate<BaseMessage> showInterstitialMessagePredicate = (message) => message is ShowInterstitialMessage;

        protected override bool TryRun(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult)
        {
            var result = base.TryRun(currentLevelIdentification, levelFinishResult);

            if (result)
            {
                // Adding is skipped when an interstitial message is already queued, so this action
                // never adds a second one.
                if (!MapMessageCentral.Instance.ContainsAny(showInterstitialMessagePredicate))
                {
                    MapMessageCentral.Instance.Add(new ShowInterstitialMessage());
                }
            }

            return result;
        }
    }
}

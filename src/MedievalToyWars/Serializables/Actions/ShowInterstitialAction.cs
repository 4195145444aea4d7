/*
 * Yields an interstitial message only when none is already queued in the map message central. The
 * check happens when the result is enumerated, so it reflects the queue at that moment.
 */
using System.Collections.Generic;
using peldador.MedievalToyWars.Messaging;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Messaging;
using peldador.NewToyWars.Serializables.Actions;
using UnityEngine;
using System;

namespace peldador.MedievalToyWars.Serializables.Actions
{
    public class ShowInterstitialAction : BaseAddMessageWhenUnlockLevelAction
    {
        protected override IEnumerable<BaseMessage> CreateMessage(LevelIdentification currentLevelIdentification)
        {
            if (!MapMessageCentral.Instance.ContainsAny((message) => message is ShowInterstitialMessage))
                yield return new ShowInterstitialMessage();
        }
    }
}

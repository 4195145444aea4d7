/*
 * Limits map-message actions to victories. Subclasses supply messages through CreateMessage, which
 * runs only on a Victory finish; any other finish gets an empty sequence. Because the base TryRun
 * requests exit only when a message was queued, a non-victory finish never exits.
 */
using System.Collections;
using System.Collections.Generic;
using peldador.Utils;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Map;
using peldador.NewToyWars.Messaging;
using UnityEngine;

namespace peldador.NewToyWars.Serializables.Actions
{
    public abstract class BaseAddMessageWhenUnlockLevelAction : BaseAddMapMessageAction
    {
        protected abstract IEnumerable<BaseMessage> CreateMessage(LevelIdentification currentLevelIdentification);

        public sealed override IEnumerable<BaseMessage> TryCreateMessage(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult)
        {
            return levelFinishResult == LevelFinishResult.Victory
                ? CreateMessage(currentLevelIdentification)
                : IEnumerableExtensions.Empty<BaseMessage>();
        }
    }
}

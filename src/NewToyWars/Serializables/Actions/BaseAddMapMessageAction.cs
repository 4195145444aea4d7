using System.Collections;
using System.Collections.Generic;
using peldador.Utils;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Map;
using peldador.NewToyWars.Messaging;
using UnityEngine;

namespace peldador.NewToyWars.Serializables.Actions
{
    /// <summary>
    /// Base class for serializable actions that act like add message to the map.
    /// </summary>
    public abstract class BaseAddMapMessageAction : BaseExitToMapAction
    {
        /// <summary>
        /// Returning an empty sequence means nothing is queued and no exit is requested.
        /// </summary>
        public abstract IEnumerable<BaseMessage> TryCreateMessage(LevelIdentification currentLevelIdentification,
            LevelFinishResult levelFinishResult);

        protected sealed override bool TryRun(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult)
        {
            var anyMessageQueued = false;

            // The message sequence is enumerated here, so lazy producers run only at this point.
            foreach (var message in TryCreateMessage(currentLevelIdentification, levelFinishResult))
            {
                anyMessageQueued = true;
                MapMessageCentral.Instance.Add(message);
            }

            return anyMessageQueued;
        }
    }
}

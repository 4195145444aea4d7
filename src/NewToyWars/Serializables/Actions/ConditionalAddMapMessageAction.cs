using System.Collections;
using System.Collections.Generic;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Map;
using peldador.NewToyWars.Messaging;
using UnityEngine;

namespace peldador.NewToyWars.Serializables.Actions
{
    /// <summary>
    /// A conditional serializable action evaluates a conditional and, when it is achieved,
    /// tries to create the messages of its inner action to be pushed to the map.
    /// </summary>
    public sealed class ConditionalAddMapMessageAction : BaseAddMapMessageAction
    {
        [SerializeField]
        private BaseAddMapMessageAction _mapMessageAction;
        [SerializeField]
        private BaseConditional _conditional;

        public override IEnumerable<BaseMessage> TryCreateMessage(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult)
        {
            // When the conditional is false, the sequence is empty. Evaluation happens when the
            // sequence is enumerated, not when this is called.
            if (_conditional.Evaluate(currentLevelIdentification, levelFinishResult))
            {
                foreach (var message in _mapMessageAction.TryCreateMessage(currentLevelIdentification, levelFinishResult))
                {
                    yield return message;
                }
            }
        }
    }
}

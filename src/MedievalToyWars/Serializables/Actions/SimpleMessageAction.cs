/*
 * Yields one text message built from the serialized session and key pair, which pass to
 * SimpleMessage in that order. The level that triggered the action does not affect the content.
 */
using peldador.MedievalToyWars.Messaging;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Messaging;
using peldador.NewToyWars.Serializables.Actions;
using UnityEngine;

namespace peldador.MedievalToyWars.Serializables.Actions
{
    public class SimpleMessageAction : BaseAddMessageWhenUnlockLevelAction
    {
        [SerializeField]
        private string _localizedMessageSession;
        [SerializeField]
        private string _localizedMessageKey;

        protected override System.Collections.Generic.IEnumerable<BaseMessage> CreateMessage(LevelIdentification currentLevelIdentification)
        {
            yield return new SimpleMessage(_localizedMessageSession, _localizedMessageKey);
        }
    }
}

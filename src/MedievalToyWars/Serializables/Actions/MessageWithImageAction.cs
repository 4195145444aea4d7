/*
 * Yields one image message built only from the serialized fields, so every run produces the same
 * content whatever the current level is.
 */
using peldador.MedievalToyWars.Messaging;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Messaging;
using peldador.NewToyWars.Serializables.Actions;
using UnityEngine;

namespace peldador.MedievalToyWars.Serializables.Actions
{
    public class MessageWithImageAction : BaseAddMessageWhenUnlockLevelAction
    {
        /// <summary>
        /// Title and message are each given as a session and key pair, and both pairs pass to
        /// MessageWithImage unchanged in session-then-key order.
        /// </summary>
        [SerializeField]
        protected string _localizedSessionTitle;
        [SerializeField]
        protected string _localizedKeyTitle;
        [SerializeField]
        protected string _localizedSessionMessage;
        [SerializeField]
        protected string _localizedKeyMessage;
        /// <summary>
        /// These fields are protected so that derived actions can read or reuse the same
        /// configuration.
        /// </summary>
        [SerializeField]
        protected string _mapOnlyArtorkSpriteAlias;
        [SerializeField]
        protected Color _mStripColor;

        protected override System.Collections.Generic.IEnumerable<BaseMessage> CreateMessage(LevelIdentification currentLevelIdentification)
        {
            yield return new MessageWithImage(_localizedSessionTitle, _localizedKeyTitle, _localizedSessionMessage, _localizedKeyMessage, _mapOnlyArtorkSpriteAlias, _mStripColor);
        }
    }
}

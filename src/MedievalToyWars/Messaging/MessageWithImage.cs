/*
 * Carries the data for an image pop-up as a message: the title and the message, each as a session
 * and key pair, the alias of the sprite to show and the strip's colour. All fields are readonly
 * and set only by the constructor, so an instance never changes once built.
 */
using peldador.NewToyWars.Messaging;
using UnityEngine;

namespace peldador.MedievalToyWars.Messaging
{
    /// <summary>
    /// A pop-up with a localized title and message, a sprite by alias and a strip colour.
    /// </summary>
    public class MessageWithImage : BaseMessage
    {
        private readonly string _mSessionTitle;
        private readonly string _mKeyTitle;
        private readonly string _mSessionMessage;
        private readonly string _mKeyMessage;
        private readonly string _mSpriteAlias;
        private readonly Color _mStrip;

        public MessageWithImage(string sessionTitle, string keyTitle, string sessionMessage, string keyMessage, string spriteAlias, Color strip)
        {
            _mSessionTitle = sessionTitle;
            _mKeyTitle = keyTitle;
            _mSessionMessage = sessionMessage;
            _mKeyMessage = keyMessage;
            _mSpriteAlias = spriteAlias;
            _mStrip = strip;
        }

        public string SessionTitle { get { return _mSessionTitle; } }

        public string KeyTitle { get { return _mKeyTitle; } }

        public string SessionMessage { get { return _mSessionMessage; } }

        public string KeyMessage { get { return _mKeyMessage; } }

        public string SpriteAlias { get { return _mSpriteAlias; } }

        public Color Strip { get { return _mStrip; } }
    }
}

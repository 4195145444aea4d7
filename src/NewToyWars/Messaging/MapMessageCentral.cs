using System;
using System.Collections.Generic;

namespace peldador.NewToyWars.Messaging
{
    /// <summary>
    /// The messages waiting for the map, in the order they were added. Kept in memory across scene
    /// loads; Instance is null until the start calls Create.
    /// </summary>
    public class MapMessageCentral
    {
        private static MapMessageCentral _sInstance;

        private readonly List<BaseMessage> mMessages = new List<BaseMessage>();

        public static MapMessageCentral Instance
        {
            get { return _sInstance; }
        }

        public static void Create()
        {
            _sInstance = new MapMessageCentral();
        }

        public void Add(BaseMessage message)
        {
            mMessages.Add(message);
        }

        /// <summary>
        /// Takes the oldest message out of the queue; null when there is none.
        /// </summary>
        public BaseMessage TakeNext()
        {
            if (mMessages.Count == 0)
            {
                return null;
            }
            BaseMessage message = mMessages[0];
            mMessages.RemoveAt(0);
            return message;
        }

        public bool ContainsAny(Predicate<BaseMessage> predicate)
        {
            return mMessages.Exists(predicate);
        }
    }
}

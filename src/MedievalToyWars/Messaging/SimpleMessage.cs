using peldador.NewToyWars.Messaging;

namespace peldador.MedievalToyWars.Messaging
{
    /// <summary>
    /// A pop-up whose text is looked up by localization session and key.
    /// </summary>
    public class SimpleMessage : BaseMessage
    {
        private readonly string _mSession;
        private readonly string _mKey;

        public SimpleMessage(string session, string key)
        {
            _mSession = session;
            _mKey = key;
        }

        public string Session { get { return _mSession; } }

        public string Key { get { return _mKey; } }
    }
}

using peldador.NewToyWars.Messaging;
using peldador.NewToyWars.Levels.Identification;

namespace peldador.MedievalToyWars.Messaging
{
    /// <summary>
    /// Asks the map to broadcast that the given level, a campaign's last, was finished.
    /// </summary>
    public class FinishLevelEventBroadcasterMessage : BaseMessage
    {
        private readonly LevelIdentification _mLevelIdentification;

        public FinishLevelEventBroadcasterMessage(LevelIdentification levelIdentification)
        {
            _mLevelIdentification = levelIdentification;
        }

        public LevelIdentification LevelIdentification { get { return _mLevelIdentification; } }
    }
}

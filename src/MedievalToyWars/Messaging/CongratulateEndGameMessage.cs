using peldador.NewToyWars.Messaging;
using peldador.NewToyWars.Levels.Identification;

namespace peldador.MedievalToyWars.Messaging
{
    /// <summary>
    /// Asks the map to congratulate the player on finishing the campaign of the given level.
    /// </summary>
    public class CongratulateEndGameMessage : BaseMessage
    {
        private readonly LevelIdentification _mLevelIdentification;

        public CongratulateEndGameMessage(LevelIdentification levelIdentification)
        {
            _mLevelIdentification = levelIdentification;
        }

        public LevelIdentification LevelIdentification { get { return _mLevelIdentification; } }
    }
}

using peldador.NewToyWars.Messaging;
using peldador.NewToyWars.Levels.Identification;

namespace peldador.MedievalToyWars.Messaging
{
    /// <summary>
    /// Asks the map to move to the available flag after the given level.
    /// </summary>
    public class FocusOnAvailableFlagMessage : BaseMessage
    {
        private readonly LevelIdentification _mLevelIdentification;

        public FocusOnAvailableFlagMessage(LevelIdentification levelIdentification)
        {
            _mLevelIdentification = levelIdentification;
        }

        public LevelIdentification LevelIdentification { get { return _mLevelIdentification; } }
    }
}

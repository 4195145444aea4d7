using peldador.MedievalToyWars.Views;
using peldador.NewToyWars.Messaging;
using peldador.NewToyWars.Levels.Identification;

namespace peldador.MedievalToyWars.Messaging
{
    /// <summary>
    /// Asks the map to advertise the chapter that the given level opens, with the given text.
    /// </summary>
    public class AdvertiseChapterMessage : BaseMessage
    {
        private readonly LevelIdentification _mLevelConstraint;
        private readonly CampaignAdvertisingTextType _mTextType;

        public AdvertiseChapterMessage(LevelIdentification levelConstraint, CampaignAdvertisingTextType textType)
        {
            _mLevelConstraint = levelConstraint;
            _mTextType = textType;
        }

        public LevelIdentification LevelConstraint { get { return _mLevelConstraint; } }

        public CampaignAdvertisingTextType TextType { get { return _mTextType; } }
    }
}

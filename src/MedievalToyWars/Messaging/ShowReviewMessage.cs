/*
 * A message asking for the review pop-up for one level, with a flag saying whether to show the
 * never button. Both values are readonly and set at construction.
 */
using peldador.NewToyWars.Messaging;
using peldador.NewToyWars.Levels.Identification;

namespace peldador.MedievalToyWars.Messaging
{
    /// <summary>
    /// Offers the review pop-up for the given level.
    /// </summary>
    public class ShowReviewMessage : BaseMessage
    {
        private readonly LevelIdentification _mLevelIdentification;
        private readonly bool _mShowNeverButton;

        public ShowReviewMessage(LevelIdentification levelIdentification, bool showNeverButton)
        {
            _mLevelIdentification = levelIdentification;
            _mShowNeverButton = showNeverButton;
        }

        public LevelIdentification LevelIdentification { get { return _mLevelIdentification; } }

        public bool ShowNeverButton { get { return _mShowNeverButton; } }
    }
}

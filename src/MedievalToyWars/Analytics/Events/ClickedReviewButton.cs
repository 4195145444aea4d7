namespace peldador.MedievalToyWars.Analytics.Events
{
    using peldador.Analytics;
    using peldador.NewToyWars.Levels.Identification;

    /// <summary>
    /// Analytics event for a button of the review dialog, with the highest level played so far.
    /// </summary>
    public class ClickedReviewButton : BaseParametrizedEvent
    {
        #region Members

        private LevelIdentification _mHigherLevelPlayed;
        private ReviewChoice _mChoice;

        #endregion

        #region Constructor

        public ClickedReviewButton(LevelIdentification higherLevelPlayed, ReviewChoice choice)
        {
            _mHigherLevelPlayed = higherLevelPlayed;
            _mChoice = choice;
        }

        #endregion

        #region Base Event Implementation

        public override string EventName
        {
            get
            {
                return "ClickedReviewButton";
            }
        }

        /// <summary>
        /// Left out before any level was played.
        /// </summary>
        [EventParameter]
        public string HigherLevelPlayed
        {
            get
            {
                return _mHigherLevelPlayed == null ? null : _mHigherLevelPlayed.ToUnderscoreString();
            }
        }

        [EventParameter]
        public string Choice
        {
            get
            {
                return _mChoice.ToString();
            }
        }

        #endregion
    }
}

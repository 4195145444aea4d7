/*
 * Analytics event for a video offered while trying to buy an item. The name carries the offer's
 * question number, and the parameters report whether the video was watched and the item's name.
 */
namespace peldador.MedievalToyWars.Analytics
{
    using peldador.Analytics;

    public class VideoOfferedTryingToBuy : BaseParametrizedEvent
    {
        #region Members

        private const string EVENT_NAME_FORMAT = "Video_OfferedTryingToBuy_Question{0}";
        private const int MAXIMUM_NUMBER_OF_QUESTIONS_TO_REPORT = 10;

        private int mQuestionNumber;

        private bool _mWatchedVideo;

        private string _mItemName;

        #endregion

        #region Constructor

        public VideoOfferedTryingToBuy(int questionNumber, bool watchedVideo, string itemName)
        {
            mQuestionNumber = questionNumber;
            _mWatchedVideo = watchedVideo;
            _mItemName = itemName;
        }

        #endregion 

        #region Base Event Implementation

        public override string EventName
        {
            get
            {
                // E.g. question 2 gives "Video_OfferedTryingToBuy_Question2".
                return string.Format(EVENT_NAME_FORMAT, mQuestionNumber);
            }
        }

        [EventParameter]
        public string WatchedVideo
        {
            get
            {
                return _mWatchedVideo.ToString();
            }
        }

        [EventParameter]
        public string ItemName
        {
            get 
            { 
                // Returned exactly as given to the constructor, including null.
                return _mItemName; 
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// True for numbers up to 10 inclusive; only this method applies the cap, not the
        /// constructor.
        /// </summary>
        public static bool CanReport(int questionNumber)
        {
            return questionNumber <= MAXIMUM_NUMBER_OF_QUESTIONS_TO_REPORT;
        }

        #endregion
    }
}

/*
 * Analytics event for a video offered after a win. Its name encodes which offer it was, and its
 * one parameter says whether the video was watched.
 */
namespace peldador.MedievalToyWars.Analytics
{
    using peldador.Analytics;

    public class VideoOfferedOnWin : BaseParametrizedEvent
    {
        #region Members

        private const string EVENT_NAME_FORMAT = "Video_OfferedOnWin_Question{0}";
        private const int MAXIMUM_NUMBER_OF_QUESTIONS_TO_REPORT = 10;

        private int mQuestionNumber;

        private bool _mWatchedVideo;

        #endregion

        #region Constructor

        public VideoOfferedOnWin(int questionNumber, bool watchedVideo)
        {
            mQuestionNumber = questionNumber;
            _mWatchedVideo = watchedVideo;
        }

        #endregion 

        #region Base Event Implementation

        public override string EventName
        {
            get
            {
                // Question number 3 yields "Video_OfferedOnWin_Question3", so each number produces
                // a separate event name.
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

        #endregion

        #region Static Methods

        /// <summary>
        /// Returns true for any number up to 10, including zero and negatives, and false from 11
        /// upward. The constructor itself accepts any number.
        /// </summary>
        public static bool CanReport(int questionNumber)
        {
            return questionNumber <= MAXIMUM_NUMBER_OF_QUESTIONS_TO_REPORT;
        }

        #endregion
    }
}

/*
 * Analytics event with a fixed name for the store video. It carries one boolean, set at
 * construction, saying whether a video was available to watch.
 */
namespace peldador.MedievalToyWars.Analytics
{
    using peldador.Analytics;

    public class VideoWatchedOnTheStore : BaseParametrizedEvent
    {
        #region Members

        private const string EVENT_NAME = "Video_WatchedOnStore";

        private bool _mHadVideoToWatch;

        #endregion

        #region Constructor

        public VideoWatchedOnTheStore(bool hadVideoToWatch) 
        {
            _mHadVideoToWatch = hadVideoToWatch;
        }

        #endregion 

        #region Base Event Implementation

        public override string EventName
        {
            get
            {
                return EVENT_NAME;
            }
        }

        [EventParameter]
        public string HadVideoToWatch
        {
            get
            {
                // Sent as the bool's text, "True" or "False".
                return _mHadVideoToWatch.ToString();
            }
        }

        #endregion
    }
}

/*
 * Analytics event with a fixed name that records whether the player watched a video offered in
 * exchange for consumables.
 */
namespace peldador.MedievalToyWars.Analytics
{
    using peldador.Analytics;
    public class VideoOfferedForConsumables : BaseParametrizedEvent
    {
        #region Members

        private const string EVENT_NAME = "Video_OfferedForConsumables";

        private bool _mWatchedVideo;

        #endregion

        #region Constructor

        public VideoOfferedForConsumables(bool watchedVideo)
        {
            _mWatchedVideo = watchedVideo;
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
        public string WatchedVideo
        {
            get
            {
                // The boolean captured in the constructor is reported as "True" or "False".
                return _mWatchedVideo.ToString();
            }
        }

        #endregion
    }
}

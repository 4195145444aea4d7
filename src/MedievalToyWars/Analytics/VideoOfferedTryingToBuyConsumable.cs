/*
 * Analytics event with a fixed name that records whether a video offered while trying to buy a
 * consumable was watched. The flag is fixed at construction and converted to text only when the
 * parameter is read.
 */
namespace peldador.MedievalToyWars.Analytics
{
    using peldador.Analytics;
    public class VideoOfferedTryingToBuyConsumable : BaseParametrizedEvent
    {
        #region Members

        private const string EVENT_NAME = "Video_OfferedTryingToBuyConsumable";

        private bool _mWatchedVideo;

        #endregion

        #region Constructor

        public VideoOfferedTryingToBuyConsumable(bool watchedVideo)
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
                // Reported as the bool's ToString, "True" or "False".
                return _mWatchedVideo.ToString();
            }
        }

        #endregion
    }
}

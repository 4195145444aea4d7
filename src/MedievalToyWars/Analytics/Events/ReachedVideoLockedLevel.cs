/*
 * Records, as an analytics event, a tap on a video-locked level, with one flag telling whether a
 * video and an internet connection were both available. The flag is set once, at construction.
 */
namespace peldador.MedievalToyWars.Analytics.Events
{
    using peldador.Analytics;

    /// <summary>
    /// Analytics event for a tap on a video-locked level, recording whether a video could be shown.
    /// </summary>
    public class ReachedVideoLockedLevel : BaseParametrizedEvent
    {
        #region Members

        private bool _mVideoAndInternetAvailable;

        #endregion

        #region Constructor

        public ReachedVideoLockedLevel(bool videoAndInternetAvailable)
        {
            _mVideoAndInternetAvailable = videoAndInternetAvailable;
        }

        #endregion

        #region Base Event Implementation

        public override string EventName
        {
            get
            {
                return "ReachedVideoLockedLevel";
            }
        }

        [EventParameter]
        public string VideoAndInternetAvailable
        {
            get
            {
                // Reported as "True" or "False" through bool.ToString.
                return _mVideoAndInternetAvailable.ToString();
            }
        }

        #endregion
    }
}

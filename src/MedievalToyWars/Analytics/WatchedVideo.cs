/*
 * Analytics event logged under one fixed name for a watched video. The scenario the video came
 * from travels as the Origin parameter.
 */
namespace peldador.MedievalToyWars.Analytics
{
    using peldador.Analytics;

    public class WatchedVideo : BaseParametrizedEvent
    {
        #region Members

        private const string EVENT_NAME = "WatchedVideo";

        private VideoScenario _mVideoScenario;

        #endregion

        #region Constructor

        public WatchedVideo(VideoScenario videoScenario)
        {
            _mVideoScenario = videoScenario;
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
        public string Origin
        {
            get
            {
                // The scenario's ToString is the reported value, so changing a scenario's name
                // changes the data.
                return _mVideoScenario.ToString();
            }
        }

        #endregion
    }
}

/*
 * Records, as an analytics event, how the first session ended and how many seconds it lasted.
 * Unlike the campaign and gate events, it has a public constructor and no optional parameter. Both
 * values are stored as given and become strings only when read.
 */
namespace peldador.MedievalToyWars.Analytics.Events
{
    using peldador.Analytics;

    /// <summary>
    /// Analytics event for how the first session ended, closing the game or opening a level, and
    /// after how many seconds.
    /// </summary>
    public class FirstSessionClosedTheGameOrOpenedFirstLevel : BaseParametrizedEvent
    {
        #region Enums

        public enum Actions
        {
            OpenedFirstLevel,
            ClosedTheGame
        }

        #endregion

        #region Members

        private Actions _mAction;
        private int _mSeconds;

        #endregion

        #region Constructor

        public FirstSessionClosedTheGameOrOpenedFirstLevel(Actions action, int seconds)
        {
            _mAction = action;
            _mSeconds = seconds;
        }

        #endregion

        #region Base Event Implementation

        public override string EventName
        {
            get
            {
                return "FirstSessionClosedTheGameOrOpenedFirstLevel";
            }
        }

        [EventParameter]
        public string Action
        {
            get
            {
                // The enum member name, e.g. "OpenedFirstLevel".
                return _mAction.ToString();
            }
        }

        [EventParameter]
        public string Seconds
        {
            get
            {
                // Plain integer text, e.g. 95 seconds gives "95"; the value is not checked, so a
                // negative count is reported as it is.
                return _mSeconds.ToString();
            }
        }

        #endregion
    }
}

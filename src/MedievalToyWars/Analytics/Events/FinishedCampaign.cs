/*
 * Records, as an analytics event, how play went on after the campaign's last level. The
 * constructor is private, so only the two factories can build one: ClosedTheGame always carries no
 * opened level, and OpenedLevel carries whatever level it is given. Each parameter property turns
 * stored state into a string when it is read, levels through ToUnderscoreString and the action
 * through its enum member name.
 */
namespace peldador.MedievalToyWars.Analytics.Events
{
    using peldador.Analytics;
    using peldador.NewToyWars.Levels.Identification;

    /// <summary>
    /// Analytics event for what the player did after the last level of the campaign was finished: closed the game or opened a level.
    /// </summary>
    public class FinishedCampaign : BaseParametrizedEvent
    {
        #region Enums

        public enum Actions
        {
            ClosedTheGame,
            OpenedLevel
        }

        #endregion

        #region Members

        private LevelIdentification _mFinishedLevel;
        private Actions _mAction;
        private LevelIdentification _mOpenedLevel;

        #endregion

        #region Constructor

        private FinishedCampaign(LevelIdentification finishedLevel, Actions action, LevelIdentification openedLevel)
        {
            _mFinishedLevel = finishedLevel;
            _mAction = action;
            _mOpenedLevel = openedLevel;
        }

        #endregion

        #region Base Event Implementation

        public override string EventName
        {
            get
            {
                return "FinishedCampaign";
            }
        }

        [EventParameter]
        public string FinishedLevel
        {
            get
            {
                // finishedLevel must not be null, or reading this parameter throws
                // NullReferenceException.
                return _mFinishedLevel.ToUnderscoreString();
            }
        }

        [EventParameter]
        public string Action
        {
            get
            {
                // Yields the enum member name, e.g. "ClosedTheGame".
                return _mAction.ToString();
            }
        }

        /// <summary>
        /// Left out when the game was closed.
        /// </summary>
        [EventParameter]
        public string OpenedLevel
        {
            get
            {
                // Null when the factory had no opened level, which is always so for ClosedTheGame.
                return _mOpenedLevel == null ? null : _mOpenedLevel.ToUnderscoreString();
            }
        }

        #endregion

        #region Static Constructors

        public static FinishedCampaign CreateFromClosedTheGame(LevelIdentification finishedLevel)
        {
            return new FinishedCampaign(finishedLevel, Actions.ClosedTheGame, null);
        }

        /// <summary>
        /// openedLevel is not checked here; passing null also makes OpenedLevel return null.
        /// </summary>
        public static FinishedCampaign CreateFromOpenedLevel(LevelIdentification finishedLevel, LevelIdentification openedLevel)
        {
            return new FinishedCampaign(finishedLevel, Actions.OpenedLevel, openedLevel);
        }

        #endregion
    }
}

/*
 * Records, as an analytics event, what the player did after a gate level was unveiled. The
 * constructor is private, so only the two factories can build one: ClosedTheGame always carries no
 * opened level, and OpenedLevel carries the level it is given. The parameters become strings when
 * read, levels through ToUnderscoreString and the action through its enum member name.
 */
namespace peldador.MedievalToyWars.Analytics.Events
{
    using peldador.Analytics;
    using peldador.NewToyWars.Levels.Identification;

    /// <summary>
    /// Analytics event for what the player did after a gate level was unveiled: closed the game or opened a level.
    /// </summary>
    public class UnveiledGate : BaseParametrizedEvent
    {
        #region Enums

        public enum Actions
        {
            ClosedTheGame,
            OpenedLevel
        }

        #endregion

        #region Members

        private LevelIdentification _mGateLevel;
        private Actions _mAction;
        private LevelIdentification _mOpenedLevel;

        #endregion

        #region Constructor

        private UnveiledGate(LevelIdentification gateLevel, Actions action, LevelIdentification openedLevel)
        {
            _mGateLevel = gateLevel;
            _mAction = action;
            _mOpenedLevel = openedLevel;
        }

        #endregion

        #region Base Event Implementation

        public override string EventName
        {
            get
            {
                return "UnveiledGate";
            }
        }

        [EventParameter]
        public string GateLevel
        {
            get
            {
                // gateLevel must not be null, or reading this parameter throws
                // NullReferenceException.
                return _mGateLevel.ToUnderscoreString();
            }
        }

        [EventParameter]
        public string Action
        {
            get
            {
                // Yields the enum member name, e.g. "OpenedLevel".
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

        public static UnveiledGate CreateFromClosedTheGame(LevelIdentification gateLevel)
        {
            return new UnveiledGate(gateLevel, Actions.ClosedTheGame, null);
        }

        /// <summary>
        /// openedLevel is not checked here; passing null also makes OpenedLevel return null.
        /// </summary>
        public static UnveiledGate CreateFromOpenedLevel(LevelIdentification gateLevel, LevelIdentification openedLevel)
        {
            return new UnveiledGate(gateLevel, Actions.OpenedLevel, openedLevel);
        }

        #endregion
    }
}

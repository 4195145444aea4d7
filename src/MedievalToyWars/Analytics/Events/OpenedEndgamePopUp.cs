namespace peldador.MedievalToyWars.Analytics.Events
{
    using peldador.Analytics;

    /// <summary>
    /// Analytics event for the pop-up at the end of the game, recording how the player left it.
    /// </summary>
    public class OpenedEndgamePopUp : BaseParametrizedEvent
    {
        #region Enums

        public enum Options
        {
            Rate,
            Closed
        }

        #endregion

        #region Members

        private Options _mOption;

        #endregion

        #region Constructor

        public OpenedEndgamePopUp(Options option)
        {
            _mOption = option;
        }

        #endregion

        #region Base Event Implementation

        public override string EventName
        {
            get
            {
                return "OpenedEndgamePopUp";
            }
        }

        [EventParameter]
        public string Option
        {
            get
            {
                return _mOption.ToString();
            }
        }

        #endregion
    }
}

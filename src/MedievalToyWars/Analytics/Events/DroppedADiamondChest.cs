namespace peldador.MedievalToyWars.Analytics.Events
{
    using peldador.Analytics;

    /// <summary>
    /// Analytics event for a diamond chest dropped in a level, recording whether it was caught.
    /// </summary>
    public class DroppedADiamondChest : BaseParametrizedEvent
    {
        #region Members

        private bool _mCaught;

        #endregion

        #region Constructor

        public DroppedADiamondChest(bool caught)
        {
            _mCaught = caught;
        }

        #endregion

        #region Base Event Implementation

        public override string EventName
        {
            get
            {
                return "DroppedADiamondChest";
            }
        }

        [EventParameter]
        public string Caught
        {
            get
            {
                return _mCaught.ToString();
            }
        }

        #endregion
    }
}

/*
 * Records, as an analytics event, a shield offered in a level and whether the player bought it.
 * The level and the choice are stored at construction and become strings only when a parameter is
 * read.
 */
namespace peldador.MedievalToyWars.Analytics.Events
{
    using peldador.Analytics;
    using peldador.NewToyWars.Levels.Identification;

    /// <summary>
    /// Analytics event for the shield offered in a level, recording whether it was bought.
    /// </summary>
    public class OfferedShield : BaseParametrizedEvent
    {
        #region Members

        private LevelIdentification _mLevel;
        private bool _mBought;

        #endregion

        #region Constructor

        public OfferedShield(LevelIdentification levelIdentification, bool bought)
        {
            _mLevel = levelIdentification;
            _mBought = bought;
        }

        #endregion

        #region Base Event Implementation

        public override string EventName
        {
            get
            {
                return "OfferedShield";
            }
        }

        [EventParameter]
        public string Level
        {
            get
            {
                // The level must not be null, or this getter throws NullReferenceException.
                return _mLevel.ToUnderscoreString();
            }
        }

        [EventParameter]
        public string Bought
        {
            get
            {
                // bool.ToString gives "True" or "False".
                return _mBought.ToString();
            }
        }

        #endregion
    }
}

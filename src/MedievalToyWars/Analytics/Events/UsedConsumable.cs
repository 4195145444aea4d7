/*
 * Describes an analytics event recorded when a consumable is used on a level. The event is named
 * per consumable and carries the level and the game's outcome. The constructor captures all three
 * values, and the getters turn them into strings only when read.
 */
namespace peldador.MedievalToyWars.Analytics.Events
{
    using peldador.Analytics;
    using peldador.NewToyWars.Levels.Identification;
    public class UsedConsumable : BaseParametrizedEvent
    {
        #region Enums

        /// <summary>
        /// Outcome names become the Outcome parameter verbatim through ToString, so renaming a
        /// member changes the reported value.
        /// </summary>
        public enum OutcomeValues
        {
            GameWin1Star,
            GameWin2Stars,
            GameWin3Stars,
            GameLose,
            GameRetry
        }

        #endregion

        private const string EVENT_NAME_FORMAT = "UsedConsumable_{0}";

        private Consumables mConsumable;
        private LevelIdentification _mLevel;
        private OutcomeValues _mOutcome;

        #region Constructor

        public UsedConsumable(Consumables consumable, LevelIdentification levelIdentification, OutcomeValues outcome)
        {
            mConsumable = consumable;
            _mLevel = levelIdentification;
            _mOutcome = outcome;
        }

        #endregion

        #region Base Event Implementation

        public override string EventName
        {
            get
            {
                // The consumable's enum name fills the format, e.g. Consumables.Shield gives
                // "UsedConsumable_Shield".
                return string.Format(EVENT_NAME_FORMAT, mConsumable);
            }
        }

        [EventParameter]
        public string Level
        {
            get
            {
                return _mLevel.ToUnderscoreString();
            }
        }

        [EventParameter]
        public string Outcome
        {
            get
            {
                return _mOutcome.ToString();
            }
        }

        #endregion
    }
}

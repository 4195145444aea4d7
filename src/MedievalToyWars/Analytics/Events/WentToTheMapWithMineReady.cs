/*
 * Analytics event with one fixed name that carries a single boolean, captured at construction and
 * exposed as a string parameter.
 */
namespace peldador.MedievalToyWars.Analytics.Events
{
    using peldador.Analytics;

    public class WentToTheMapWithMineReady : BaseParametrizedEvent
    {
        #region Members

        private bool _mCollectedItsDiamonds;

        #endregion

        #region Constructor

        public WentToTheMapWithMineReady(bool collectedItsDiamonds)
        {
            _mCollectedItsDiamonds = collectedItsDiamonds;
        }

        #endregion 

        #region Base Event Implementation

        public override string EventName
        {
            get
            {
                return "WentToTheMapWithMineReady";
            }
        }

        [EventParameter]
        public string CollectedItsDiamonds
        {
            get
            {
                // bool.ToString yields "True" or "False", and that text is the value reported.
                return _mCollectedItsDiamonds.ToString();
            }
        }

        #endregion
    }
}

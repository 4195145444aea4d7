/*
 * Logs analytics about what follows once a gate level is revealed, tied to that gate's level
 * constraint. Create spawns a GameObject with the listener and stores the constraint. The pause
 * and level-shortcut callbacks from the base listener each log an event built from that
 * constraint.
 */
namespace peldador.MedievalToyWars.Analytics
{
    using peldador.Analytics;
    using peldador.MedievalToyWars.Analytics.Events;
    using peldador.NewToyWars.Levels;
    using peldador.NewToyWars.Levels.Identification;
    using peldador.NewToyWars.Views;
    using UnityEngine;
    public class UnveiledGateListener : BaseListenerBehaviour
    {
        #region Members

        private LevelIdentification mGateLevelConstraint;

        #endregion

        #region BaseListenerBehaviour Implementation

        protected override void OnTrulyPaused(bool paused)
        {
            // Only entering pause logs; the GameObject is then destroyed, which ends this
            // listener.
            if (paused)
            {
                AnalyticsController.LogEventWithParameters(UnveiledGate.CreateFromClosedTheGame(mGateLevelConstraint));
                Destroy(gameObject);
            }
        }

        protected override void OnLevelShortcutClick(BaseMapView mapView, LevelShortcut levelShortcut)
        {
            // Each shortcut click logs again, pairing the gate constraint with the clicked level,
            // and leaves the listener alive.
            AnalyticsController.LogEventWithParameters(UnveiledGate.CreateFromOpenedLevel(mGateLevelConstraint, levelShortcut.Identification));
        }

        #endregion

        #region Static Constructors

        public static UnveiledGateListener Create(LevelIdentification gateLevelConstraint)
        {
            GameObject lUnveiledGateListener = new GameObject(typeof(UnveiledGateListener).Name);
            UnveiledGateListener lUnveiledGateListenerBehaviour = lUnveiledGateListener.AddComponent<UnveiledGateListener>();

            lUnveiledGateListenerBehaviour.mGateLevelConstraint = gateLevelConstraint;

            return lUnveiledGateListenerBehaviour;
        }

        #endregion
    }
}

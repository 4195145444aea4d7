/*
 * Tracks what the player does after a campaign level is finished, logging analytics events that
 * reference that level. Create builds a dedicated GameObject holding the listener and stores the
 * finished level. The base listener then routes pauses and level-shortcut clicks to the overrides
 * here.
 */
namespace peldador.MedievalToyWars.Analytics
{
    using peldador.Analytics;
    using peldador.MedievalToyWars.Analytics.Events;
    using peldador.NewToyWars.Levels.Identification;
    using UnityEngine;
    using peldador.NewToyWars.Levels;
    using peldador.NewToyWars.Views;
    public class FinishedCampaignListener : BaseListenerBehaviour
    {
        #region Members

        private BaseMapView mMapView;
        private LevelIdentification mFinishedLevelIdentification;

        #endregion

        #region BaseListenerBehaviour Implementation

        protected override void OnTrulyPaused(bool paused)
        {
            // Only the transition into pause logs; resuming does nothing. After logging, the
            // listener's GameObject is destroyed, so no further events come from it.
            if (paused)
            {
                AnalyticsController.LogEventWithParameters(FinishedCampaign.CreateFromClosedTheGame(mFinishedLevelIdentification));
                Destroy(gameObject);
            }
        }

        protected override void OnLevelShortcutClick(BaseMapView mapView, LevelShortcut levelShortcut)
        {
            // Pairs the finished level with the clicked shortcut's level; unlike the pause path,
            // this leaves the listener in place.
            AnalyticsController.LogEventWithParameters(FinishedCampaign.CreateFromOpenedLevel(mFinishedLevelIdentification, levelShortcut.Identification));
        }

        #endregion

        #region Static Constructors

        public static FinishedCampaignListener Create(LevelIdentification finishedLevelIdentification)
        {
            GameObject lFinishedCampaignListener = new GameObject(typeof(FinishedCampaignListener).Name);
            FinishedCampaignListener lFinishedCampaignListenerBehaviour = lFinishedCampaignListener.AddComponent<FinishedCampaignListener>();
            lFinishedCampaignListenerBehaviour.mFinishedLevelIdentification = finishedLevelIdentification;

            return lFinishedCampaignListenerBehaviour;
        }

        #endregion
    }
}

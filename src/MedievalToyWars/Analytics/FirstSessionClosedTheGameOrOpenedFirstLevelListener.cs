/*
 * Measures the time from the listener's creation until the player either opens a level or the game
 * is paused, and logs that single outcome with the elapsed seconds. Update accumulates frame time
 * while nothing has been sent. BroadcastEvent, reached from either callback, logs once, records in
 * save data that it was sent, and destroys the listener's GameObject. Create only spawns the
 * object; the base listener delivers the callbacks.
 */
namespace peldador.MedievalToyWars.Analytics
{
    using peldador.Analytics;
    using peldador.MedievalToyWars.Analytics.Events;
    using peldador.NewToyWars.Levels;
    using peldador.NewToyWars.Views;
    using UnityEngine;
    using FirstSessionClosedTheGameOrOpenedFirstLevelEvent = peldador.MedievalToyWars.Analytics.Events.FirstSessionClosedTheGameOrOpenedFirstLevel;
    public class FirstSessionClosedTheGameOrOpenedFirstLevelListener : BaseListenerBehaviour
    {
        #region Members

        private float mTime;
        private bool mAlreadyBroadcastedEvent;

        #endregion

        #region Unity Callbacks

        protected override void Awake()
        {
            base.Awake();
            mAlreadyBroadcastedEvent = false;
            mTime = 0.0f;
        }

        void Update()
        {
            if (!mAlreadyBroadcastedEvent)
            {
                // Time.deltaTime is scaled game time, so the count slows or stops with
                // Time.timeScale.
                mTime += Time.deltaTime;
            }
        }

        #endregion

        #region BaseListenerBehaviour Implementation

        protected override void OnLevelShortcutClick(BaseMapView mapView, LevelShortcut levelShortcut)
        {
            BroadcastEvent(FirstSessionClosedTheGameOrOpenedFirstLevelEvent.Actions.OpenedFirstLevel);
        }

        protected override void OnTrulyPaused(bool paused)
        {
            if (paused)
            {
                BroadcastEvent(FirstSessionClosedTheGameOrOpenedFirstLevelEvent.Actions.ClosedTheGame);
            }
        }

        #endregion

        #region Private Methods

        private void BroadcastEvent(FirstSessionClosedTheGameOrOpenedFirstLevelEvent.Actions action)
        {
            // Prevents a second outcome from logging in the same frame, since Destroy only takes
            // effect at the end of the frame.
            if (!mAlreadyBroadcastedEvent)
            {
                // Seconds are rounded to the nearest whole number, e.g. 12.6 becomes 13.
                AnalyticsController.LogEventWithParameters(new FirstSessionClosedTheGameOrOpenedFirstLevelEvent(action, Mathf.RoundToInt(mTime)));
                SaveManagerAdditions.SetBroadcastedFirstSessionClosedTheGameOrOpenedLevel(true);
                mAlreadyBroadcastedEvent = true;
                Destroy(gameObject);
            }
        }

        #endregion

        #region Public Methods

        public static void Create()
        {
            GameObject lFirstSessionClosedTheGameOrOpenedFirstLevelListener = new GameObject(typeof(FirstSessionClosedTheGameOrOpenedFirstLevelListener).Name);
            lFirstSessionClosedTheGameOrOpenedFirstLevelListener.AddComponent<FirstSessionClosedTheGameOrOpenedFirstLevelListener>();
        }

        #endregion
    }
}

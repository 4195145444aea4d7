using System;
using peldador.Ads;
using UnityEngine;

namespace peldador.AppLovin
{
    /// <summary>
    /// Ad event listener.
    /// </summary>
    public class AppLovinEventListener : MonoBehaviour
    {
        /// <summary>
        /// Occurs when interstitial displayed.
        /// </summary>
        public event EventHandler<EventArgs> InterstitialDisplayed;

        /// <summary>
        /// Occurs when interstitial hidden.
        /// </summary>
        public event EventHandler<EventArgs> InterstitialHidden;

        /// <summary>
        /// Occurs when interstitial failed to load.
        /// </summary>
        public event EventHandler<EventArgs> InterstitialFailedToLoad;

        /// <summary>
        /// Occurs when video began.
        /// </summary>
        public event EventHandler<EventArgs> VideoBegan;

        /// <summary>
        /// Occurs when video stopped.
        /// </summary>
        public event EventHandler<EventArgs> VideoStopped;

        /// <summary>
        /// Occurs when reward approved.
        /// </summary>
        public event EventHandler<EventArgs> RewardApproved;

        /// <summary>
        /// Occurs when clicked.
        /// </summary>
        public event EventHandler<EventArgs> Clicked;

        /// <summary>
        /// Awake this instance.
        /// </summary>
        private void Awake()
        {
            // The object must outlive scene loads because the native SDK keeps sending messages to
            // it by name.
            DontDestroyOnLoad(this);
        }

        /// <summary>
        /// Ons the app lovin event received.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        private void onAppLovinEventReceived(string eventName)
        {
            // The native side sends one raw event string; it is routed below by substring match,
            // so one string can raise several events.
            Debug.Log("AppLovin Event Received: " + eventName);

            if (eventName.Contains("DISPLAYEDINTER"))
            {
                this.InterstitialDisplayed.Invoke(this, EventArgs.Empty);
            }

            if (eventName.Contains("HIDDENINTER"))
            {
                this.InterstitialHidden.Invoke(this, EventArgs.Empty);
            }

            if (eventName.Contains("LOADINTERFAILED"))
            {
                this.InterstitialFailedToLoad.Invoke(this, EventArgs.Empty);
            }

            if (eventName.Contains("VIDEOBEGAN"))
            {
                this.VideoBegan.Invoke(this, EventArgs.Empty);
            }

            if (eventName.Contains("VIDEOSTOPPED"))
            {
                this.VideoStopped.Invoke(this, EventArgs.Empty);
            }

            // A string containing "|" is excluded, so only the plain reward-approved message
            // grants a reward.
            if (eventName.Contains("REWARDAPPROVED") && !eventName.Contains("|"))
            {
                this.RewardApproved.Invoke(this, EventArgs.Empty);
            }

            if (eventName.Contains("CLICKED"))
            {
                this.Clicked.Invoke(this, EventArgs.Empty);
            }
        }
    }
}

using System;
using UnityEngine;
using peldador.Ads;
using peldador.Utils;

namespace peldador.AppLovin
{
    /// <summary>
    /// AppLovin provider.
    /// </summary>
    public class AppLovinProvider : IAdProvider, IInterstitialProvider, IVideoProvider
    {
        /// <summary>
        /// The name of the event listener object.
        /// </summary>
        private const string EVENT_LISTENER_OBJ_NAME = "AppLovinEventListener";

        /// <summary>
        /// The callback.
        /// </summary>
        private ProviderInterstitialResultHandler mShowInterstitialCallback;

        /// <summary>
        /// The video result callback.
        /// </summary>
        private ProviderVideoResultHandler mVideoResultCallback;

        /// <summary>
        /// Occurs when video started.
        /// </summary>
        public event EventHandler<EventArgs> VideoStarted;

        /// <summary>
        /// Occurs when video finished.
        /// </summary>
        public event EventHandler<EventArgs> VideoFinished;

        /// <summary>
        /// Occurs when video result.
        /// </summary>
        public event EventHandler<EventArgs> VideoResult;

        /// <summary>
        /// The type of the ad.
        /// </summary>
        private AdType mCurrentAdType;

        /// <summary>
        /// The time scale the game had when the interstitial was asked for.
        /// </summary>
        private float mTimeScaleBeforeShow;

        /// <summary>
        /// Initializes a new instance of the <see cref="peldador.AppLovin.AppLovinProvider"/> class.
        /// </summary>
        /// <param name="sdkKey">Sdk key.</param>
        public AppLovinProvider(string sdkKey)
        {
            // The SDK key has to be set before the SDK is initialized.
            global::AppLovin.SetSdkKey(sdkKey);
            global::AppLovin.InitializeSdk();

            // AppLovin event listener callbacks
            var eventListener = new GameObject(EVENT_LISTENER_OBJ_NAME).AddComponent<AppLovinEventListener>();
            eventListener.InterstitialDisplayed += this.HandleInterstitialDisplayed;
            eventListener.InterstitialHidden += this.HandleInterstitialHidden;
            eventListener.InterstitialFailedToLoad += this.HandleInterstitialFailedToLoad;
            eventListener.VideoBegan += this.HandleVideoBegan;
            eventListener.VideoStopped += this.HandleVideoStopped;
            eventListener.RewardApproved += this.HandleRewardApproved;
            eventListener.Clicked += this.HandleClicked;
            // The listener is registered by GameObject name, so the name given to the GameObject
            // above must match this string exactly.
            global::AppLovin.SetUnityAdListener(EVENT_LISTENER_OBJ_NAME);
        }

        /// <summary>
        /// Handles the clicked event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void HandleClicked (object sender, EventArgs e)
        {
            // Uses the last ad type shown; a click after a rewarded video does nothing here.
            if (this.mCurrentAdType == AdType.Interstitial && this.mShowInterstitialCallback != null)
            {
                // A click counts as a successful interstitial with the clicked flag set, and play
                // resumes immediately without waiting for the hide event.
                this.mShowInterstitialCallback(InterstitialResult.CreateFromSuccess(true));
                // Clearing the callback makes the later hide event skip it, so the caller is
                // answered only once.
                this.mShowInterstitialCallback = null;
                Time.timeScale = this.mTimeScaleBeforeShow;
            }
        }

        /// <summary>
        /// Handles the interstitial hidden event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void HandleInterstitialHidden (object sender, EventArgs e)
        {
            // The null check makes this a no-op when a click has already answered the caller.
            if (this.mShowInterstitialCallback != null)
            {
                this.mShowInterstitialCallback(InterstitialResult.CreateFromSuccess(false));
                this.mShowInterstitialCallback = null;
                // Undoes the pause set when the interstitial was displayed.
                Time.timeScale = this.mTimeScaleBeforeShow;
            }
        }

        /// <summary>
        /// Handles the has failed to load interstitial event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void HandleInterstitialFailedToLoad (object sender, EventArgs e)
        {
            // A load failure while a show is pending ends that show as a failure and resumes play.
            if (this.mShowInterstitialCallback != null)
            {
                this.mShowInterstitialCallback(InterstitialResult.CreateFromFailure());
                this.mShowInterstitialCallback = null;
                Time.timeScale = this.mTimeScaleBeforeShow;
            }
        }

        /// <summary>
        /// Handles the interstitial displayed event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void HandleInterstitialDisplayed(object sender, EventArgs e)
        {
            // The game is paused only for interstitials requested through this provider, not for
            // ads shown some other way.
            if (this.mShowInterstitialCallback != null)
            {
                Time.timeScale = Constants.PAUSED_TIME_SCALE;
            }
        }

        /// <summary>
        /// Determines whether this instance is cached.
        /// </summary>
        /// <returns><c>true</c> if this instance is cached; otherwise, <c>false</c>.</returns>
        public bool IsInterstitialCached ()
        {
            // The cache state is queried twice: once for the log and once for the return value.
            Debug.Log("AppLovin Interstitial Cache State: " + global::AppLovin.HasPreloadedInterstitial());
            return global::AppLovin.HasPreloadedInterstitial();
        }

        /// <summary>
        /// Caches the interstitial ad.
        /// </summary>
        public void CacheInterstitial ()
        {
            // Skips preloading when an ad is already waiting, so repeated calls do not request
            // again.
            if (!IsInterstitialCached())
            {
                global::AppLovin.PreloadInterstitial();
            }
        }

        /// <summary>
        /// Shows the interstitial ad.
        /// </summary>
        /// <param name="callback">Callback.</param>
        public void ShowInterstitial (ProviderInterstitialResultHandler callback)
        {
            // If nothing is cached the caller gets a failure right away and no pending callback is
            // stored.
            if (IsInterstitialCached())
            {
                // The ad type is recorded before showing so that a click can tell an interstitial
                // from a video.
                this.mCurrentAdType = AdType.Interstitial;
                this.mTimeScaleBeforeShow = Time.timeScale;
                this.mShowInterstitialCallback = callback;
                global::AppLovin.ShowInterstitial();
            }
            else
            {
                // Answered synchronously, before ShowInterstitial returns.
                callback(InterstitialResult.CreateFromFailure());
            }
        }

        /// <summary>
        /// Determines whether this instance is video cached.
        /// </summary>
        /// <returns><c>true</c> if this instance is video cached; otherwise, <c>false</c>.</returns>
        public bool IsVideoCached()
        {
            return global::AppLovin.IsIncentInterstitialReady();
        }

        /// <summary>
        /// Caches the video ad.
        /// </summary>
        public void CacheVideo()
        {
            // Requests a rewarded ad only when none is ready.
            if (!this.IsVideoCached())
            {
                global::AppLovin.LoadRewardedInterstitial();
            }
        }

        /// <summary>
        /// Shows the video ad.
        /// </summary>
        /// <param name="resultHandler">Result handler.</param>
        public void ShowVideo(ProviderVideoResultHandler resultHandler)
        {
            if (this.IsVideoCached())
            {
                this.mVideoResultCallback = resultHandler;
                // Switching the type to video keeps clicks during the video from answering a
                // pending interstitial callback.
                this.mCurrentAdType = AdType.RewardedVideo;

                global::AppLovin.ShowRewardedInterstitial();
            }
            else
            {
                // Not ready counts as no reward, and the handler is called synchronously.
                resultHandler(new VideoResult(false));
            }
        }

        /// <summary>
        /// Handles the video began event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void HandleVideoBegan(object sender, EventArgs e)
        {
            if (this.VideoStarted != null)
            {
                // Started and finished notifications go only to event subscribers; the reward
                // result goes only through the result callback.
                this.VideoStarted(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles the video stopped event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void HandleVideoStopped(object sender, EventArgs e)
        {
            // A video stopped before its reward was approved ends the show with no reward.
            if (this.mVideoResultCallback != null)
            {
                this.mVideoResultCallback(new VideoResult(false));
                this.mVideoResultCallback = null;
            }

            if (this.VideoFinished != null)
            {
                this.VideoFinished(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles the reward approved event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void HandleRewardApproved(object sender, EventArgs e)
        {
            // The reward is granted only on the approval event. If the video stops without
            // approval, the stop answers the stored handler with no reward.
            if (this.mVideoResultCallback != null)
            {
                this.mVideoResultCallback(new VideoResult(true));
                // Cleared so that a repeated approval cannot grant the reward twice.
                this.mVideoResultCallback = null;
            }
        }

        /// <summary>
        /// Type of the ad.
        /// </summary>
        private enum AdType
        {
            /// <summary>
            /// Interstitial is the first member and therefore the default, so a click before any
            /// show is treated as an interstitial click.
            /// </summary>
            Interstitial,
            RewardedVideo
        }
    }
}

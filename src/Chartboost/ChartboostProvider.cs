using peldador.Ads;
using System;
using ChartboostSDK;
using UnityEngine;
using peldador.Utils;

namespace peldador.Chartboost
{
    /// <summary>
    /// Chartboost network provider
    /// </summary>
    public class ChartboostProvider : IAdProvider, IInterstitialProvider, IVideoProvider
    {
        /// <summary>
        /// The default location.
        /// </summary>
        private static readonly CBLocation DEFAULT_LOCATION = CBLocation.Default;

        /// <summary>
        /// The callback.
        /// </summary>
        private ProviderInterstitialResultHandler mShowInterstitialCallback;

        /// <summary>
        /// The video result callback.
        /// </summary>
        private ProviderVideoResultHandler mVideoResultCallback;

        /// <summary>
        /// The time scale the game had when the interstitial was asked for.
        /// </summary>
        private float mTimeScaleBeforeShow;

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
        /// Initializes a new instance of the <see cref="ChartboostProvider"/> class.
        /// </summary>
        public ChartboostProvider ()
        {
            // The SDK component needs a host GameObject, which is named after this class.
            var gO = new GameObject(this.GetType().Name);
            gO.AddComponent<ChartboostSDK.Chartboost>();
            // The handlers are attached to static SDK events. Each new provider adds another set,
            // so creating two providers answers every event twice.
            ChartboostSDK.Chartboost.didFailToLoadInterstitial += HandleDidFailToLoadInterstitialEvent;
            ChartboostSDK.Chartboost.didDismissInterstitial += HandleDidDismissInterstitialEvent;
            ChartboostSDK.Chartboost.didDisplayInterstitial += this.HandleDidDisplayInterstitial;
            ChartboostSDK.Chartboost.didClickInterstitial += this.HandleDidClickInterstitial;

            // The video events are wired separately from the interstitial events because they
            // report through different members.
            ChartboostSDK.Chartboost.didDisplayRewardedVideo += this.HandleDidDisplayRewardedVideo;
            ChartboostSDK.Chartboost.didCloseRewardedVideo += this.HandleDidCloseRewardedVideo;
            ChartboostSDK.Chartboost.didCompleteRewardedVideo += this.HandleDidCompleteRewardedVideo;
        }

        /// <summary>
        /// Handles the did click interstitial event.
        /// </summary>
        /// <param name="obj">Object.</param>
        private void HandleDidClickInterstitial (CBLocation obj)
        {
            if (this.mShowInterstitialCallback != null)
            {
                // A click ends the show as a success with the clicked flag set and resumes play;
                // the later dismiss then finds no callback and does nothing.
                this.mShowInterstitialCallback(InterstitialResult.CreateFromSuccess(true));
                this.mShowInterstitialCallback = null;
                this.RestoreTimeScale();
            }
        }

        /// <summary>
        /// Handles the did dismiss interstitial event.
        /// </summary>
        /// <param name="location">Location.</param>
        private void HandleDidDismissInterstitialEvent(CBLocation location)
        {
            // Dismissing without a click ends the show as a success without the clicked flag.
            if (this.mShowInterstitialCallback != null)
            {
                this.mShowInterstitialCallback(InterstitialResult.CreateFromSuccess(false));
                this.mShowInterstitialCallback = null;
                this.RestoreTimeScale();
            }
        }

        /// <summary>
        /// Handles the did display interstitial event.
        /// </summary>
        /// <param name="obj">Object.</param>
        private void HandleDidDisplayInterstitial(CBLocation obj)
        {
            if (this.mShowInterstitialCallback != null)
            {
                // Pauses only while one of this provider's interstitials is pending.
                Time.timeScale = Constants.PAUSED_TIME_SCALE;
            }
        }

        /// <summary>
        /// Handles the did fail to load interstitial event.
        /// </summary>
        /// <param name="location">Location.</param>
        /// <param name="error">Error.</param>
        private void HandleDidFailToLoadInterstitialEvent(CBLocation location, CBImpressionError error)
        {
            // The load failure is only forwarded while a show is pending; failures during
            // background caching are ignored.
            if (this.mShowInterstitialCallback != null)
            {
                this.mShowInterstitialCallback(InterstitialResult.CreateFromFailure());
                this.mShowInterstitialCallback = null;
                this.RestoreTimeScale();
            }
        }
            
        /// <summary>
        /// Restores the time scale.
        /// </summary>
        private void RestoreTimeScale()
        {
            // Gives back the time scale the game had before the ad.
            Time.timeScale = this.mTimeScaleBeforeShow;
        }

        /// <summary>
        /// Determines whether this instance is cached.
        /// </summary>
        /// <returns><c>true</c> if this instance is cached; otherwise, <c>false</c>.</returns>
        public bool IsInterstitialCached ()
        {
            // Look for interstitial in Chartboost cache
            return ChartboostSDK.Chartboost.hasInterstitial(DEFAULT_LOCATION);
        }

        /// <summary>
        /// Caches the interstitial ad.
        /// </summary>
        public void CacheInterstitial ()
        {
            // Caches only when the default location is empty, so repeated calls are cheap.
            if (!this.IsInterstitialCached())
            {
                ChartboostSDK.Chartboost.cacheInterstitial(DEFAULT_LOCATION);
            }
        }

        /// <summary>
        /// Shows the interstitial ad.
        /// </summary>
        /// <param name="callback">Callback.</param>
        public void ShowInterstitial(ProviderInterstitialResultHandler callback)
        {
            // Show an interstitial, if available
            if (this.IsInterstitialCached())
            {
                // The callback is stored before showing because the display and close events can
                // arrive during the show call.
                this.mTimeScaleBeforeShow = Time.timeScale;
                this.mShowInterstitialCallback = callback;
                ChartboostSDK.Chartboost.showInterstitial(DEFAULT_LOCATION);
            }
            else
            {
                // A missing ad is reported at once, and no pause happens.
                callback(InterstitialResult.CreateFromFailure());
            }
        }

        /// <summary>
        /// Determines whether this instance is video cached.
        /// </summary>
        /// <returns><c>true</c> if this instance is video cached; otherwise, <c>false</c>.</returns>
        public bool IsVideoCached ()
        {
            return ChartboostSDK.Chartboost.hasRewardedVideo(DEFAULT_LOCATION);
        }

        /// <summary>
        /// Caches the video ad.
        /// </summary>
        public void CacheVideo ()
        {
            if (!this.IsVideoCached())
            {
                ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostProvider.DEFAULT_LOCATION);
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
                // Every ad call uses the single default location, so there is one slot for
                // interstitials and one for videos.
                this.mVideoResultCallback = resultHandler;
                ChartboostSDK.Chartboost.showRewardedVideo(DEFAULT_LOCATION);
            }
            else
            {
                // Not ready means no reward, reported at once.
                resultHandler(new VideoResult(false));
            }
        }

        /// <summary>
        /// Handles the did display rewarded video event.
        /// </summary>
        /// <param name="obj">Object.</param>
        private void HandleDidDisplayRewardedVideo(CBLocation obj)
        {
            if (this.VideoStarted != null)
            {
                this.VideoStarted(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles the did close rewarded video.
        /// </summary>
        /// <param name="obj">Object.</param>
        private void HandleDidCloseRewardedVideo(CBLocation obj)
        {
            // A video closed before it completed ends the show with no reward.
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
        /// Handles the did complete rewarded video event.
        /// </summary>
        /// <param name="arg1">Arg1.</param>
        /// <param name="arg2">Arg2.</param>
        private void HandleDidCompleteRewardedVideo(CBLocation arg1, int arg2)
        {
            // The reward amount is ignored; completion alone grants the reward. A close without
            // completion answers the handler with no reward.
            if (this.mVideoResultCallback != null)
            {
                this.mVideoResultCallback(new VideoResult(true));
                // Cleared so the reward is granted at most once per show.
                this.mVideoResultCallback = null;
            }
        }
    }
}

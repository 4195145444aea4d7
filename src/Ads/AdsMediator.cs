/*
 * Singleton component, created by the static constructor on first use of the type and kept across
 * scene loads, that splits the providers given to Init into interstitial and video lists.
 * Interstitials are tried in list order, skipping uncached ones, once the cooldown since the last
 * provider answer has passed. A scheduled timeout stands in if the chosen provider never calls
 * back. Update advances the cooldown clock and, every CACHE_INTERVAL seconds while no interstitial
 * is in progress, asks all providers to cache. Videos go to the first provider that is cached and
 * allowed by the optional cooldown manager.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using peldador.Utils;

namespace peldador.Ads {
	/// <summary>
	/// AdsMediator.
	/// Description: AdsMediator is the class responsible for mixing ad providers and showing the right ad at the 
	/// right place. It is a singleton. In order to show an ad, call ShowInterstitial() or ShowVideo().
	/// </summary>
	public class AdsMediator : MonoBehaviour {
		const float DEFAULT_INTERSTITIAL_SHOW_COOLDOWN = 60f;
		const float CACHE_INTERVAL = 27;
		const float JUST_INTERACTED_TIMEOUT = 2;
		const float PROVIDER_RETURN_TIMEOUT = 3;

		public class VideoResultEventArgs : EventArgs {
			public VideoResultEventArgs(bool success) {
				Success = success;
			}
			public bool Success {
				get;
				private set;
			}
		}

		static AdsMediator() {
			Instance = new GameObject("AdsMediator").AddComponent<AdsMediator>();
		}

		public static AdsMediator Instance { get; private set; }

		private float mInterstitialShowCooldown = DEFAULT_INTERSTITIAL_SHOW_COOLDOWN;
		/// <summary>
		/// Starting just above CACHE_INTERVAL makes the first Update run a cache pass at once.
		/// Before Init that pass does nothing but still restarts the wait.
		/// </summary>
		private float mCacheElapsed = CACHE_INTERVAL + 1;
		private bool mCaching = true;
		private List<IInterstitialProvider> mInterstitialProviderArray;
		private List<IVideoProvider> mVideoProvidersArray;
		/// <summary>
		/// Seconds since the last provider answer. Starting at zero means that, with the default
		/// 60-second cooldown, no interstitial is shown in the first minute.
		/// </summary>
		private float mShowInterstitialElapsed = 0;
        private bool mInitialized = false;
		private SchedulePayload mProviderReturnTimeOutRoutine;
		/// <summary>
		/// Set while a show is outstanding. Whichever of the provider callback or the timeout
		/// arrives first clears it, so the caller's callback runs once.
		/// </summary>
		private bool mWaitingProviderReturn = false;

		private Action mVideoStartedAction;
		private Action mVideoFinishedAction;
		private Action<bool> mVideoResultAction;

		private BaseVideoCooldownManager mVideoCooldownManager;

		void Awake() {
			DontDestroyOnLoad(this);
            IsShowingInterstitial = false;
            IsShowingVideo = false;
		}

		#region public methods

		public bool IsShowingVideo { get; private set; }
		public bool IsShowingInterstitial { get; private set; }

        public bool ReadyToShowInterstitial {
            get {
                return mShowInterstitialElapsed >= mInterstitialShowCooldown;
            }
        }

		public bool JustInteractedWithInterstitial {
			get {
				// True for two seconds after a provider answer, and also during the first two
				// seconds after start, since the clock begins at zero.
				return mShowInterstitialElapsed <= JUST_INTERACTED_TIMEOUT;
			}
		}

		public bool HasVideoProviders {
			get {
				return mVideoProvidersArray.Count > 0;
			}
		}

		public bool HasInterstitialProviders {
			get {
				return mInterstitialProviderArray.Count > 0;
			}
		}

		public void Init(List<IAdProvider> adsProviderArray, float interstitialShowCooldown = DEFAULT_INTERSTITIAL_SHOW_COOLDOWN) {
			// A provider implementing both interfaces lands in both lists. Input order becomes
			// show priority.
			mInterstitialProviderArray = new List<IInterstitialProvider>(from adProvider in adsProviderArray
			                                                             where adProvider is IInterstitialProvider
			                                                             select adProvider as IInterstitialProvider);
			mVideoProvidersArray = new List<IVideoProvider>(from adProvider in adsProviderArray
			                                                  where adProvider is IVideoProvider
			                                                 select adProvider as IVideoProvider);
			mVideoProvidersArray.ForEach( 
				(videoProvider) => {
					videoProvider.VideoStarted += HandleVideoStarted;
					videoProvider.VideoFinished += HandleVideoFinished;
				});
			mInterstitialShowCooldown = interstitialShowCooldown;
			mInitialized = true;

		}

		public void SetVideoActions(Action videoStartedAction, Action videoFinishedAction, Action<bool> videoResultAction) {
			mVideoStartedAction = videoStartedAction;
			mVideoFinishedAction = videoFinishedAction;
			mVideoResultAction = videoResultAction;

		}

		public void SetVideoCooldownManager(BaseVideoCooldownManager videoCooldownManager) {
			mVideoCooldownManager = videoCooldownManager;
		}

        public void ShowInterstitial(InterstitialResultHandler callback) {
			// When not ready or not initialized the request is dropped, and the callback is never
			// called.
			if (ReadyToShowInterstitial && mInitialized) {
				mCaching = false;
				IsShowingInterstitial = true;
				InternalShowInterstitial(0, callback);
			}
		}

		/// <summary>
		/// Recurses from index to the first cached provider. Past the end it resumes caching and
		/// reports failure with a null provider type. For example, with three uncached providers
		/// the calls go 0, 1, 2, 3, and index 3 reports.
		/// </summary>
		private void InternalShowInterstitial(int index, InterstitialResultHandler callback) {
			InterstitialResult result = InterstitialResult.CreateFromFailure();
			if (index < mInterstitialProviderArray.Count) {
				if (mInterstitialProviderArray[index].IsInterstitialCached()) {
					mWaitingProviderReturn = true;
					// The timeout is stored before ShowInterstitial so that a provider answering
					// synchronously can already find and stop it. On expiry it reports the
					// pre-built failure result.
					mProviderReturnTimeOutRoutine = GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, () => {
							InterstitialProviderReturn(index, callback, result);
						}, 1, PROVIDER_RETURN_TIMEOUT);
					mInterstitialProviderArray[index].ShowInterstitial(
						(InterstitialResult finalResult) => {
							InterstitialProviderReturn(index, callback, finalResult);
						});
                } else {
					InternalShowInterstitial(index+1, callback);
                }
            } else {
				mCaching = true;
            	IsShowingInterstitial = false;
				callback(result, null);
            }
		}

		private void InterstitialProviderReturn(int index, InterstitialResultHandler callback, InterstitialResult result) {
			if (mWaitingProviderReturn) {
				var provider = mInterstitialProviderArray[index];
				var providerType = provider.GetType();
				mWaitingProviderReturn = false;
				if (mProviderReturnTimeOutRoutine != null) {
					mProviderReturnTimeOutRoutine.Stop();
					mProviderReturnTimeOutRoutine = null;
				}
				// Resetting both clocks starts the interstitial cooldown and puts the next cache
				// pass a full CACHE_INTERVAL away.
				mShowInterstitialElapsed = 0;
				mCacheElapsed = 0;
				mCaching = true;
				IsShowingInterstitial = false;
				callback(result, providerType);
			}
		}

		private void Cache() {
            if (mInitialized) {
				for (int i = 0; i < mInterstitialProviderArray.Count; i++) {
					mInterstitialProviderArray[i].CacheInterstitial();
				}
                for (int i = 0; i < mVideoProvidersArray.Count; i++) {
                    mVideoProvidersArray[i].CacheVideo();
                }
            }
		}

		void Update() {
			// Capped at max(cooldown, 2) + 1, e.g. 61 for a 60-second cooldown. That is still
			// above both thresholds, so the readiness checks stay true.
			mShowInterstitialElapsed = Mathf.Min(mShowInterstitialElapsed + Time.deltaTime, 
				Mathf.Max(mInterstitialShowCooldown, JUST_INTERACTED_TIMEOUT) + 1);
			mCacheElapsed += Time.deltaTime;
			if(mCacheElapsed >= CACHE_INTERVAL && mCaching) {
				Cache();
				mCacheElapsed = 0;
			}
		}

        public bool IsInterstitialAvailable() {
            if (mInitialized) {
                for (int i = 0; i < mInterstitialProviderArray.Count; i++) {
                    if (mInterstitialProviderArray[i].IsInterstitialCached()) {
						return true;
                    }
                }
            }
            return false;
        }

        public bool IsVideoAvailable() {
            if (mInitialized) {
                for (int i = 0; i < mVideoProvidersArray.Count; i++) {
                    if (CanShowVideo(mVideoProvidersArray[i])) {
						return true;
                    }
                }
            }
            return false;
        }

		private bool CanShowVideo(IVideoProvider videoProvider) {
			// A null manager means no limit. Otherwise it decides, e.g. SlotVideoCooldownManager
			// allows a show only while a slot is free.
			return videoProvider.IsVideoCached() && (mVideoCooldownManager == null || mVideoCooldownManager.CanShow(videoProvider));
		}

        public void ShowVideo(VideoResultHandler videoResultHandler) {
            if (mInitialized) {
                // Stops at the first provider that can show. If none can, or before Init,
                // videoResultHandler is never called.
                for (int i = 0; i < mVideoProvidersArray.Count; i++) {
                    var videoProvider = mVideoProvidersArray[i];
                    if (CanShowVideo(videoProvider)) {
                        videoProvider.ShowVideo((VideoResult result) => {
							// Invoked without a null check, so SetVideoActions must run before any
							// video is shown.
							mVideoResultAction(result.Success);
							videoResultHandler(result, videoProvider.GetType());
                        });
                        break;
                    }
                }
            }
		}

		private void HandleVideoStarted (object sender, EventArgs e) {
			IsShowingVideo = true;
			if (mVideoCooldownManager != null) {
				// The sender is cast to IVideoProvider, so providers must raise VideoStarted with
				// themselves as sender, as AdColonyProvider does. The display is registered when
				// playback starts.
				mVideoCooldownManager.RegisterDisplay((IVideoProvider) sender);
			}
			mVideoStartedAction();
		}

		private void HandleVideoFinished (object sender, EventArgs e) {
			IsShowingVideo = false;
			mVideoFinishedAction();
		}

		#endregion

	}
}

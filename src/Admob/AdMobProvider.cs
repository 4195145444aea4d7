using System;
using UnityEngine;
using peldador.Ads;
using GoogleMobileAds.Api;
using System.Collections.Generic;
using peldador.Utils;

namespace peldador.Admob
{
	/// <summary>
	/// Wraps a Google Mobile Ads interstitial and reports the outcome of each show through a single
	/// pending callback.
	/// </summary>
	public class AdMobProvider : IAdProvider, IInterstitialProvider {
		private InterstitialAd mInterstitial;
		private ProviderInterstitialResultHandler mShowCallback;
		private GameObject mBridge;
		private Queue<Action> mAwaitingActions;
		private float mTimeScaleBeforeShow;

		public AdMobProvider(string adUnitId) {
			mAwaitingActions = new Queue<Action>();
			mInterstitial = new InterstitialAd(adUnitId);
			mInterstitial.AdClosed += HandleInterstitialClosed;
			mInterstitial.AdOpened += HandleInterstitialOpened;
			mInterstitial.AdFailedToLoad += HandleAdFailedToLoad;
			mInterstitial.AdLeftApplication += HandleAdLeftApplication;

			// A persistent hidden object drives Update every frame, so ad events are handled on
			// the main thread.
			mBridge = new GameObject(typeof(AdMobProvider).Name);
			GameObject.DontDestroyOnLoad(mBridge);
			GameObjectBridgeBehaviour behaviour = mBridge.AddComponent<GameObjectBridgeBehaviour>();
			behaviour.Initialize(Update, null, null);
		}

		/// <summary>
		/// Runs every queued action in the frame; an action enqueued while draining also runs in
		/// that same frame. The queue is locked while it is read, since events may fill it from
		/// another thread.
		/// </summary>
		private void Update(float seconds) {
			while(true) {
				Action action;
				lock(mAwaitingActions) {
					if(mAwaitingActions.Count == 0) {
						return;
					}
					action = mAwaitingActions.Dequeue();
				}
				action();
			}
		}

		#region events handlers

		/// <summary>
		/// Leaving the app counts as a successful show with a click.
		/// </summary>
		private void HandleAdLeftApplication (object sender, EventArgs e) {
			// SDK events may arrive off the main thread, so work that touches Unity state is
			// deferred to Update.
			lock(mAwaitingActions) mAwaitingActions.Enqueue(() => {
				if (mShowCallback != null) {
					mShowCallback(InterstitialResult.CreateFromSuccess(true));
					mShowCallback = null;
					Time.timeScale = mTimeScaleBeforeShow;
				}
			});
		}

		private void HandleInterstitialClosed (object sender, EventArgs e) {
			lock(mAwaitingActions) mAwaitingActions.Enqueue(() => {
				if (mShowCallback != null) {
					mShowCallback(InterstitialResult.CreateFromSuccess(false));
					mShowCallback = null;
					Time.timeScale = mTimeScaleBeforeShow;
				}
			});
		}

		private void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs e) {
			lock(mAwaitingActions) mAwaitingActions.Enqueue(() => {
				if (mShowCallback != null) {
					mShowCallback(InterstitialResult.CreateFromFailure());
					mShowCallback = null;
					Time.timeScale = mTimeScaleBeforeShow;
				}
			});
		}

		/// <summary>
		/// Pauses game time while the ad is open; each closing handler gives back the time scale of
		/// the show's start only when a callback is pending.
		/// </summary>
		private void HandleInterstitialOpened (object sender, EventArgs e) {
			lock(mAwaitingActions) mAwaitingActions.Enqueue(() => {
				if (mShowCallback != null) {
					Time.timeScale = Constants.PAUSED_TIME_SCALE;
				}
			});
		}

		#endregion

		#region Interstitial methods

		public bool IsInterstitialCached() {
			return mInterstitial.IsLoaded();
		}

		public void CacheInterstitial() {
			if (!mInterstitial.IsLoaded()) {
				AdRequest request = new AdRequest.Builder().Build();
				mInterstitial.LoadAd(request);
			}
		}

		public void ShowInterstitial(ProviderInterstitialResultHandler callback) {
			// If nothing is loaded, the callback fails immediately and no show is attempted.
			if (IsInterstitialCached()) {
				mTimeScaleBeforeShow = Time.timeScale;
				mShowCallback = callback;
				mInterstitial.Show();
			} else {
				callback(InterstitialResult.CreateFromFailure());
			}
		}

		#endregion
	}
}

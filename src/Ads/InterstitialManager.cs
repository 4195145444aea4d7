/*
 * Static front for a single interstitial network. Initialize binds the network once and subscribes
 * to its close and fail events. ShowInterstitial raises the showing flag. A close event or a
 * scheduled timeout lowers it. Failures are counted toward re-initializing the network, and a
 * close resets that count.
 */
using UnityEngine;
using peldador.Utils;

namespace peldador.Ads {
	/// <summary>
	/// Interstitial manager.
	/// </summary>
	public static class InterstitialManager {
		const float INTERSTITIAL_TIMEOUT_TIME = 10f;
		const int NUMBER_OF_FAILS_TO_NOT_RETRY = -1;

		static int sActualNumberOfFailures;
		static int sNumberOfFailsToRetry;
		static IInterstitialNetwork sInterstitialNetwork;
		static bool sIsInitialized = false;
		static bool _sIsShowingInterstitial;

		public static bool IsShowingInterstitial { get { return _sIsShowingInterstitial; } }

		public static bool IsTesting { get; set; }

		/// <summary>
		/// Only the first call binds a network; later calls are ignored. Caching or showing before
		/// any call dereferences a null network.
		/// </summary>
		public static void Initialize(IInterstitialNetwork interstitialNetwork, int numberOfFailsToRetry = NUMBER_OF_FAILS_TO_NOT_RETRY) {
			if (!sIsInitialized) {
				sIsInitialized = true;
				sNumberOfFailsToRetry = numberOfFailsToRetry;

				sInterstitialNetwork = interstitialNetwork;
				sInterstitialNetwork.OnCloseInterstitial += sInterstitialNetwork_OnCloseInterstitial;
				sInterstitialNetwork.OnFailToGetInterstitialAd += sInterstitialNetwork_OnFailToGetInterstitialAd;
				sInterstitialNetwork.Initialize();
			}
		}

		static void sInterstitialNetwork_OnFailToGetInterstitialAd() {
			// Counts the failures; the network is re-initialized once they reach the retry count.
			sActualNumberOfFailures++;
			// With the default of -1, the count is always at least -1, so every failure
			// re-initializes. With 3, the third consecutive failure does.
			if (sActualNumberOfFailures >= sNumberOfFailsToRetry) {
				sActualNumberOfFailures = 0;
				sInterstitialNetwork.Initialize();
			}
		}

		static void sInterstitialNetwork_OnCloseInterstitial() {
			sActualNumberOfFailures = 0;
			_sIsShowingInterstitial = false;
		}

		public static void CacheInterstitial(string information = null) {
			sInterstitialNetwork.CacheInterstitial(information, IsTesting);
		}

		public static void ShowInterstitial(string information = null) {
			_sIsShowingInterstitial = true;
			// Clears the showing flag after INTERSTITIAL_TIMEOUT_TIME even if the network never
			// reports a close.
			GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, OnInterstitialTimeout, 1, INTERSTITIAL_TIMEOUT_TIME);
			sInterstitialNetwork.ShowInterstitial(information, IsTesting);
		}

		private static void OnInterstitialTimeout () {
			_sIsShowingInterstitial = false;
		}
	}
}

using System;
using UnityEngine;

#if UNITY_IOS || UNITY_ANDROID
using GoogleMobileAds.Api;
#endif

namespace peldador.Admob {
	public class AdmobController : MonoBehaviour {
		const int SMARTBANNER_HEIGHT = 40;

		static string sAdUnitId;

		static bool sIsLegacy;
		static bool sIsShowingBanner;
		static AdMobBannerKind sBannerKind;
		static AdMobAdPositionType sPlacement;

		[Obsolete]
		public static void Initialize(string androidAppId, string iosAppId, string wp8AdUnitId) {}

		public static void Initialize(string adUnitId) {
			sAdUnitId = adUnitId;
			sIsLegacy = false;
		}

		public static void CreateBanner(AdMobBannerKind type, AdMobAdPositionType placement, bool isTesting = false) {
			sIsShowingBanner = true;
			sBannerKind = type;
			sPlacement = placement;
		}

		public static void RemoveBanner() {
			sIsShowingBanner = false;
		}
	}
}

using System;

namespace peldador.Ads {
	/// <summary>
	/// An interstitial network of the InterstitialManager.
	/// </summary>
	public interface IInterstitialNetwork : INetwork {
		event Action OnCloseInterstitial;
		event Action OnFailToGetInterstitialAd;

		void CacheInterstitial(string information, bool isTesting);
		void ShowInterstitial(string information, bool isTesting);
	}
}

/*
 * Interstitial source that caches an ad, then shows it and reports the result.
 */
namespace peldador.Ads {
	public interface IInterstitialProvider {
		bool IsInterstitialCached();
		void CacheInterstitial();
		void ShowInterstitial(ProviderInterstitialResultHandler callback);
	}
}

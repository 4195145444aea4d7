/*
 * Callback that receives an interstitial's result from a provider.
 */
namespace peldador.Ads {
	public delegate void ProviderInterstitialResultHandler(InterstitialResult result);
}

/*
 * Callback that receives a video's result from a provider.
 */
namespace peldador.Ads {
	public delegate void ProviderVideoResultHandler(VideoResult result);
}

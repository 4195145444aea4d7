namespace peldador.Ads {
	/// <summary>
	/// Marks an ad network wrapper; what it can show is told by IInterstitialProvider and
	/// IVideoProvider.
	/// </summary>
	public interface IAdProvider {
	}
}

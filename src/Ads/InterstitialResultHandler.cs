using System;

namespace peldador.Ads {
	/// <summary>
	/// The provider is the type of the network that answered, or null when none had an ad.
	/// </summary>
	public delegate void InterstitialResultHandler(InterstitialResult result, Type provider);
}

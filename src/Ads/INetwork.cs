/*
 * An ad network that is set up by one Initialize call.
 */
namespace peldador.Ads {
	public interface INetwork {
		void Initialize();
	}
}

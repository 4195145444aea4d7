/*
 * Contract for deciding whether a video provider may show and for recording each display.
 */
namespace peldador.Ads {
	public abstract class BaseVideoCooldownManager {

		public abstract bool CanShow(IVideoProvider videoProvider);
		public abstract void RegisterDisplay(IVideoProvider videoProvider);
	}
}

using System;

namespace peldador.Ads {
	/// <summary>
	/// A rewarded video network; the events are raised with the provider as sender.
	/// </summary>
	public interface IVideoProvider {
		event EventHandler<EventArgs> VideoStarted;
		event EventHandler<EventArgs> VideoFinished;

		bool IsVideoCached();
		void CacheVideo();
		void ShowVideo(ProviderVideoResultHandler resultHandler);
	}
}

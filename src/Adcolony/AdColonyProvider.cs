/*
 * Wraps the static AdColony API as a video provider. The constructor points AdColony's started,
 * finished and V4VC-result callbacks at this instance and configures AdColony with the zone ids.
 * Started and finished are re-raised as events. A V4VC result goes once to the handler that
 * ShowVideo stored, and is then cleared. Only the first zone id is used.
 */
using System;
using peldador.Ads;

namespace peldador.Adcolony {
	public class AdColonyProvider : IAdProvider, IVideoProvider {
		public event EventHandler<EventArgs> VideoStarted;
		public event EventHandler<EventArgs> VideoFinished;
		public event EventHandler<EventArgs> VideoResult;

		private string mAppId;
		private string[] mZoneIds;

		private ProviderVideoResultHandler mResultHandler;

		public AdColonyProvider(string appVersion, string appId, params string[] zoneIds) {
			mAppId = appId;
			mZoneIds = zoneIds;
			// These are static assignments, so building a second provider sends every AdColony
			// callback to the newer instance.
			AdColony.OnVideoStarted = HandleVideoStarted;
			AdColony.OnV4VCResult = HandleV4VCResult;
			AdColony.OnVideoFinished = HandleVideoFinished;

			AdColony.Configure(appVersion, appId, zoneIds);
		}

		#region events handlers

		private void HandleVideoStarted () {
			if (VideoStarted != null) {
				VideoStarted(this, EventArgs.Empty);
			}
		}

		private void HandleVideoFinished (bool ad_shown) {
			if (VideoFinished != null) {
				VideoFinished(this, EventArgs.Empty);
			}
		}

		private void HandleV4VCResult (bool success, string name, int amount) {
			if (mResultHandler != null) {
				mResultHandler(new VideoResult(success));
				mResultHandler = null;
			}
		}

		#endregion

		#region Video methods

		public bool IsVideoCached() {
			// Indexes zone 0, so at least one zone id must be passed to the constructor.
			return AdColony.IsV4VCAvailable(mZoneIds[0]);
		}

		public void CacheVideo() {
		}

		public void ShowVideo(ProviderVideoResultHandler resultHandler) {
			if (IsVideoCached()) {
				mResultHandler = resultHandler;
				AdColony.ShowV4VC(false, mZoneIds[0]);
			} else {
				// When nothing is cached, the handler is called synchronously with a failure and
				// never stored.
				resultHandler(new VideoResult(false));
			}
		}

		#endregion
	}
}

/*
 * Immutable success flag that a video provider passes to its result handler.
 */
namespace peldador.Ads {
	public class VideoResult {
		private bool _mSuccess;

		public VideoResult(bool success) {
			_mSuccess = success;
		}

		public bool Success { get { return _mSuccess; } }
	}
}

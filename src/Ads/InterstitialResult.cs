/*
 * Immutable outcome of an interstitial show, built only through the two factories.
 */
namespace peldador.Ads {
	public class InterstitialResult {
		private bool _mSuccess;
		private bool? _mClicked;

		private InterstitialResult(bool success, bool? clicked) {
			_mSuccess = success;
			_mClicked = clicked;
		}

		public bool Success { get { return _mSuccess; } }
		/// <summary>
		/// Failure results hold no clicked value, so reading Clicked on them throws
		/// InvalidOperationException.
		/// </summary>
		public bool Clicked { get { return _mClicked.Value; } }

		public static InterstitialResult CreateFromFailure() {
			return new InterstitialResult(false, null);
		}

		public static InterstitialResult CreateFromSuccess(bool clicked) {
			return new InterstitialResult(true, clicked);
		}
	}
}

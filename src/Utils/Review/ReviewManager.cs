namespace peldador.Utils.Review
{
	/// <summary>
	/// The game's review method, set by the start; none when not set.
	/// </summary>
	public static class ReviewManager
	{
		private static IReviewMethod sReviewMethod;

		public static IReviewMethod ReviewMethod
		{
			set { sReviewMethod = value; }
		}

		public static bool HasReviewMethod
		{
			get { return sReviewMethod != null; }
		}

		public static bool SupportsReview()
		{
			return sReviewMethod.SupportsReview();
		}

		public static void OpenIntent()
		{
			sReviewMethod.OpenIntent();
		}
	}
}

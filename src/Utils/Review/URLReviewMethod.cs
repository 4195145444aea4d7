namespace peldador.Utils.Review
{
	/// <summary>
	/// Reviews on the store's page, opened by its URL.
	/// </summary>
	public class URLReviewMethod : IReviewMethod
	{
		private readonly string mReviewUrl;
		private bool mIsMakingReview;

		public URLReviewMethod(string reviewUrl)
		{
			mReviewUrl = reviewUrl;
		}

		public bool IsMakingReview
		{
			get { return mIsMakingReview; }
		}

		public void OpenIntent()
		{
			mIsMakingReview = true;
			URLOpener.OpenUrl(mReviewUrl);
		}

		public bool SupportsReview()
		{
			return !string.IsNullOrEmpty(mReviewUrl);
		}
	}
}

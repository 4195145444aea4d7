using peldador.Utils;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// One of the review texts, chosen at random.
	/// </summary>
	public static class ReviewTextProvider
	{
		private const string REVIEW_TEXT_FORMAT = "REVIEW_TEXT_{0}";
		private const int NUMBER_OF_REVIEW_TEXTS = 4;

		public static string GetReviewText()
		{
			return LocalizationManager.GetText("INTERFACE", string.Format(REVIEW_TEXT_FORMAT, UnityEngine.Random.Range(1, NUMBER_OF_REVIEW_TEXTS + 1)));
		}
	}
}

/*
 * Opens a review intent, reports whether review is supported and whether a review is under way.
 */
namespace peldador.Utils.Review
{
    public interface IReviewMethod
    {
        bool IsMakingReview { get; }
        void OpenIntent();
        bool SupportsReview();
    }
}

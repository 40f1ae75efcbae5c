/*
 * Opens the store listing or the review page, or asks for a review.
 */
namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public interface IAppStoreReviewService
    {
        void OpenStoreListing();

        void OpenStoreReviewPage();

        void RequestReview();
    }
}

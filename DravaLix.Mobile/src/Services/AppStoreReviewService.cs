/*
 * Opens the app's store listing or review page through the store review plugin, identifying the
 * app by the package name from the app info service; RequestReview asks for an in-app review
 * without any identifier.
 */
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;
using Plugin.StoreReview;

namespace DravaLix.Mobile.Services
{
	public class AppStoreReviewService : IAppStoreReviewService
	{
		private readonly IAppInfoService iAppInfoService;

		public AppStoreReviewService(IAppInfoService iAppInfoService)
		{
			this.iAppInfoService = Guard.ArgumentNotNullAndReturn(iAppInfoService, nameof(iAppInfoService));
		}

		public void OpenStoreListing()
		{
			CrossStoreReview.Current.OpenStoreListing(iAppInfoService.GetPackageName());
		}

		public void OpenStoreReviewPage()
		{
			CrossStoreReview.Current.OpenStoreReviewPage(iAppInfoService.GetPackageName());
		}

		public void RequestReview()
		{
			CrossStoreReview.Current.RequestReview();
		}
	}
}

/*
 * Decides when an interstitial ad appears by counting calls to ShowAd in persisted app settings
 * under one key. Each call raises the count, and the ad shows when the count hits a multiple of
 * the configured interval, after which the count resets to zero. TestAd shows the ad at once and
 * leaves the count alone.
 */
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.ServiceLibrary.Configuration.Contracts;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ServiceLibrary.Services.Implementations
{
	public class AdService : IAdService
	{
        private const string numInteractionsKey = "numInteractions";
        
		private readonly IInterstitialAdManager iInterstitialAdManager;
		private readonly IAppConfiguration iAppConfiguration;
        
		public AdService(IAppConfiguration iAppConfiguration, IInterstitialAdManager iInterstitialAdManager)
		{
			this.iAppConfiguration = Guard.ArgumentNotNullAndReturn(iAppConfiguration, nameof(iAppConfiguration));
			this.iInterstitialAdManager = Guard.ArgumentNotNullAndReturn(iInterstitialAdManager, nameof(iInterstitialAdManager));
		}
		
        public void ShowAd()
		{
			if (ShouldShowAd())
			{
				iInterstitialAdManager.Show(iAppConfiguration.AdBannerUnitId);
			}
		}
        
		public void TestAd()
		{
			iInterstitialAdManager.Show(iAppConfiguration.AdBannerUnitId);
		}

		private bool ShouldShowAd()
		{
			// The raised count is stored before the check, so it survives app restarts between
			// calls.
			int numInteractions = GetAndIncrementNumberOfInteractions();

			// With an interval of 3, stored counts go 1, 2, 3; the ad shows at 3 and the count
			// returns to 0. An interval of 1 shows an ad on every call. The interval must be
			// nonzero, because % by zero throws.
			bool shouldShowAd = numInteractions % iAppConfiguration.NumInteractionsBetweenAds == 0;

			if (shouldShowAd)
			{
				ResetNumberOfInteractions();
			}

			return shouldShowAd;
		}

		private int GetAndIncrementNumberOfInteractions()
		{
			int numInteractions = GetNumberOfInteractions() + 1;

			Plugin.Settings.CrossSettings.Current.AddOrUpdateValue(numInteractionsKey, numInteractions);

			return numInteractions;
		}

		private void ResetNumberOfInteractions()
		{
			Plugin.Settings.CrossSettings.Current.AddOrUpdateValue(numInteractionsKey, 0);
		}

		private int GetNumberOfInteractions()
		{
			return Plugin.Settings.CrossSettings.Current.GetValueOrDefault(numInteractionsKey, 0);
		}
	}
}

using System;
using System.Linq;
using Android.Content;
using Android.Gms.Ads;
using Android.Gms.Ads.DoubleClick;
using DravaLix.Mobile.Base.Android.Configuration;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.Presentation.Views;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(AdSmartBannerView), typeof(DravaLix.Mobile.Base.Droid.Renderers.AdSmartBannerViewRenderer))]

namespace DravaLix.Mobile.Base.Droid.Renderers
{
    /// <summary>
    /// Shows a banner only when the user's culture has an ad unit id for the element's AdUnit key.
    /// </summary>
    public class AdSmartBannerViewRenderer : ViewRenderer<AdSmartBannerView, PublisherAdView>, IDisposable
    {
        #region Variables

        private PublisherAdView adView;
        private IAndroidConfiguration iConfiguration;
        private readonly IUserConfigurationService iUserConfigurationService;
        private IAdsManager iAdsManager;
        private bool disposed = false;

        #endregion

        #region Builders

        public AdSmartBannerViewRenderer(Context context) : base(context)
        {
            iConfiguration = ServiceLocator.Resolve<IAndroidConfiguration>();
            iAdsManager = ServiceLocator.Resolve<IAdsManager>();
            iUserConfigurationService = ServiceLocator.Resolve<IUserConfigurationService>();
            // Only the configuration is checked here; the other two services can still be null.
            Guard.ArgumentNotNull(iConfiguration, nameof(iConfiguration));
        }

        #endregion

        #region Destructor

        ~AdSmartBannerViewRenderer()
        {
            this.Dispose(false);
        }

        #endregion

        #region IDisposable implementation

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        ///  If disposing equals true, the method has been called directly or indirectly by a user's code. 
        ///  Managed and unmanaged resources can be disposed.
        ///  If disposing equals false, the method has been called by the runtime from inside the finalizer and you should not reference other objects.Only unmanaged resources can be disposed.
        /// </summary>
        /// <param name="disposing"></param>
        public void Dispose(bool disposing)
        {
            //Check to see if Dispose has already been called.
            if (disposed)
            {
                return;
            }
            // If disposing equals true, dispose all managed and unmanaged resources.
            if (disposing)
            {
                // Dispose managed resources; the native ad view is destroyed first, so it stops
                // its loading work.
                adView?.Destroy();
                adView?.Dispose();
                adView = null;
                iConfiguration = null;
            }

            // Call the appropriate methods to clean up unmanaged resources here.
            // If disposing is false, only the following code is executed.
            base.Dispose(disposing);

            // Note disposing has been done.
            disposed = true;
        }
        #endregion

        protected override void OnElementChanged(ElementChangedEventArgs<AdSmartBannerView> e)
        {
            base.OnElementChanged(e);

            // Runs before the null check on iConfiguration, so after disposal this line throws
            // rather than skipping.
            var adConfig = iConfiguration.AdMobUnitIds.FirstOrDefault(x => x.Culture == iUserConfigurationService.CurrentCulture);

            // OldElement being null limits setup to the first attach, so re-binding never creates
            // a second ad view.
            if (iConfiguration != null && e.OldElement == null && !string.IsNullOrWhiteSpace(Element.AdUnit) && adConfig != null && adConfig.AdUnits.ContainsKey(Element.AdUnit))
            {
                AdSmartBannerListener listener = new AdSmartBannerListener()
                {
                    OnAdLoadedEvent = () =>
                    {
                        // The native control is set only after a successful load, so nothing is
                        // shown while loading or after a failure.
                        if (adView != null && !disposed)
                            SetNativeControl(adView);
                    },
                    OnAdFailedToLoadEvent = (int code) => {
                        // Collapsing is optional per element; without AdCollapseOnFailedLoad the
                        // empty space stays.
                        if (!disposed && Element != null && Element.AdCollapseOnFailedLoad)
                        {
                            // Hides the layout if the ad fails to load.
                            Element.IsVisible = false;
                        }
                    }
                };
                
                adView = new PublisherAdView(Context)
                {
                    AdUnitId = adConfig.AdUnits[Element.AdUnit],
                    AdListener = listener
                };

                var heightSize = iAdsManager.GetHeightSizeForBanner(Element.AdUnit);
                // Full screen width with a height from IAdsManager, for example 44 for "rates" and
                // 50 for an unknown key.
                AdSize adSize = new AdSize(AdSize.FullWidth, heightSize);
                adView.SetAdSizes(new[] { adSize});

                var adRequest = new PublisherAdRequest.Builder()
                    .Build();

                adView.LoadAd(adRequest);
                // Fills the renderer so the banner takes the size Xamarin.Forms gives the view.
                adView.LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            }
        }
    }
}

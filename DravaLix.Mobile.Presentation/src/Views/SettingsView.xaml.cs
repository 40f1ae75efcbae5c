/*
 * Builds a settings page whose constructor loads the XAML layout and logs any failure instead of
 * throwing. Private helpers look up a grid named "SettingsGrid" in the page content and append one
 * button each, at rows 6 through 9, each spanning two columns. Content must already be set by
 * InitializeComponent when a helper runs, since the lookup is made on it. Each button resolves its
 * service from the ServiceLocator only when clicked, then records a rejected GDPR status, triggers
 * a test ad, or opens an external URL or application.
 */
using System;
using DravaLix.Mobile.Framework.Enums;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.Presentation.Base;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Presentation.Resources.Localization;

using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Views
{
    public partial class SettingsView : BaseContentPage
    {
        /// <summary>
        /// If InitializeComponent throws, the error is logged and construction still completes, so
        /// the page may be left with partial or no content.
        /// </summary>
        public SettingsView(ILogger iLogger) : base(iLogger)
        {           
            try
            {

                this.InitializeComponent();
            }
            catch (Exception e)
            {
                iLogger.LogError(e);
            }
        }

        #region Constructor

        /// <summary>
        /// Resolves the logger from the ServiceLocator and chains to the logger constructor, so
        /// both constructors share the same guarded initialization.
        /// </summary>
        public SettingsView() : this(ServiceLocator.Resolve<ILogger>()
            )
        {
        }

        #endregion

        #region Privates methods

        private void AddRejectTermsAndConditionsButton()
        {

            // When no element named "SettingsGrid" is found the lookup yields null and the method
            // adds nothing.
            Grid grid = this.Content.FindByName<Grid>("SettingsGrid");

            if (grid != null)
            {
                var rejectTermsAndConditionsButton = new Button
                {
                    Text = "Reject Terms and Conditions"
                };

                // The license service is resolved on each click rather than when the button is
                // built.
                rejectTermsAndConditionsButton.Clicked += (sender, e) =>
                {

                    IGDPRLicenseService iGDPRLicenseService = ServiceLocator.Resolve<IGDPRLicenseService>();

                    // Stores the Rejected status, and the alert tells the user the conditions are
                    // shown again only after relaunching the application.
                    iGDPRLicenseService.AddOrUpdate(GDPRStatusType.Rejected);

                    DisplayAlert(AppResources.TermsAndConditionsTitle, "Relaunch the application to view conditions.", "Ok");
                }; 
                // Places the button at column 0, row 6, and the span of 2 stretches it across both
                // columns. Each helper uses its own row so the buttons do not overlap.
                grid.Children.Add(rejectTermsAndConditionsButton, 0, 6);
                Grid.SetColumnSpan(rejectTermsAndConditionsButton, 2);
            }
        }

        private void AddAdsTestButton()
        {

            Grid grid = this.Content.FindByName<Grid>("SettingsGrid");

            if (grid != null)
            {
                var loadAdTestButton = new Button
                {
                    Text = "Ads Test"
                };

                loadAdTestButton.Clicked += (sender, e) =>
                {
                    IAdService iAdService = ServiceLocator.Resolve<IAdService>();
                    iAdService.TestAd();                   
                };
                grid.Children.Add(loadAdTestButton, 0, 7);
                Grid.SetColumnSpan(loadAdTestButton, 2);
            }
        }

        private void AddLaunchByUrlTestButton()
        {

            Grid grid = this.Content.FindByName<Grid>("SettingsGrid");

            if (grid != null)
            {
                var launchAppTestButton = new Button
                {
                    Text = "LaunchApp Url Test"
                };

                launchAppTestButton.Clicked += (sender, e) =>
                {
                    //Test Open App by Url with Amazon
                    string url = "https://www.amazon.es/pa%C3%B1ales-Dodot/s?ie=UTF8&page=1&rh=i%3Aaps%2Ck%3Apa%C3%B1ales%20Dodot";
                    
                    IUriSchemeLauncherService iUriSchemeLauncherService = ServiceLocator.Resolve<IUriSchemeLauncherService>();
                    // Blocks on CanOpenAsync; when the launcher reports the URL cannot be opened,
                    // the click does nothing.
                    bool canBeOpened = iUriSchemeLauncherService.CanOpenAsync(url).Result;
                    if (canBeOpened)
                    {
                        iUriSchemeLauncherService.OpenAsync(url).Wait();
                    }
                };
                grid.Children.Add(launchAppTestButton, 0, 8);
                Grid.SetColumnSpan(launchAppTestButton, 2);
            }
        }

        private void AddLaunchByPackageTestButton()
        {

            Grid grid = this.Content.FindByName<Grid>("SettingsGrid");

            if (grid != null)
            {
                var launchAppTestButton = new Button
                {
                    Text = "LaunchApp Package Test"
                };

                launchAppTestButton.Clicked += (sender, e) =>
                {
                    IApplicationIdLauncherService iApplicationIdLauncherService = ServiceLocator.Resolve<IApplicationIdLauncherService>();

                    // When resolution yields null, the click does nothing instead of throwing.
                    if (iApplicationIdLauncherService != null)
                    {
                        // Waits for the launch call to finish before the handler returns.
                        iApplicationIdLauncherService.OpenAsync("com.amazon.mShop.android.shopping").Wait();
                    }

                };
                grid.Children.Add(launchAppTestButton, 0, 9);
                Grid.SetColumnSpan(launchAppTestButton, 2);
            }
        }

        #endregion

    }
}

/*
 * Builds a settings page from compiled XAML, logging instead of throwing if loading the XAML
 * fails. Helper methods find a grid named "SettingsGrid" in the page content and, when it is
 * present, add one button each in rows 6 to 9, each spanning two columns. Each button's click
 * handler resolves its service from the service locator at click time. The buttons reset the terms
 * status and ask for a relaunch, show a test ad, open a fixed URL, or launch an app by package id.
 * The helpers rely on Content having been set by InitializeComponent.
 */
using System;

using DravaLix.Logging.Abstractions.Standard;

using DravaLix.Mobile.Framework.Enums;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.ViewModels;
using DravaLix.Mobile.Presentation.Base;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.Presentation.Resources.Localization;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DravaLix.Mobile.Presentation.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsCryptoView : BaseContentPage
    {
        /// <summary>
        /// The logger goes to the base page and also records a failed XAML load; the exception is
        /// swallowed, so the page still gets constructed, possibly without content.
        /// </summary>
        public SettingsCryptoView(ILogger iLogger) : base(iLogger)
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception exception)
            {
                iLogger.LogError(exception);
            }
        }

        /// <summary>
        /// For callers that create the page without arguments, the logger comes from the service
        /// locator before delegating to the main constructor.
        /// </summary>
        public SettingsCryptoView() : this(ServiceLocator.Resolve<ILogger>()) { }

        private void AddRejectTermsAndConditionsButton()
        {
            // If no element with this name exists in the XAML, the method adds nothing.
            var settingsGrid = Content.FindByName<Grid>("SettingsGrid");

            if(settingsGrid != null)
            {
                var rejectTermsAndConditionsButton = new Button
                {
                    Text = "Reject Terms and Conditions"
                };
                rejectTermsAndConditionsButton.Clicked += (sender, e) =>
                {
                    ServiceLocator.Resolve<IGDPRLicenseService>().AddOrUpdate(GDPRStatusType.Initial);
                    // The status is only stored here, which is why the alert asks the user to
                    // relaunch to see the conditions.
                    DisplayAlert(AppResources.TermsAndConditionsTitle, "Relaunch the application to view conditions.", "Ok");
                };
                // Column 0 of row 6; the span set next makes the button cover both columns.
                settingsGrid.Children.Add(rejectTermsAndConditionsButton, 0, 6);
                Grid.SetColumnSpan(rejectTermsAndConditionsButton, 2);
            }
        }

        private void AddAdsTestButton()
        {
            var settingsGrid = Content.FindByName<Grid>("SettingsGrid");

            if (settingsGrid != null)
            {
                var adsTestButton = new Button
                {
                    Text = "Ads Test"
                };
                adsTestButton.Clicked += (sender, e) =>
                {
                    ServiceLocator.Resolve<IAdService>().TestAd();
                };

                // Each helper uses its own row (6 to 9), so the buttons do not overlap.
                settingsGrid.Children.Add(adsTestButton, 0, 7);
                Grid.SetColumnSpan(adsTestButton, 2);
            }
        }

        private void AddLaunchByUrlTestButton()
        {
            var settingsGrid = Content.FindByName<Grid>("SettingsGrid");

            if (settingsGrid != null)
            {
                var launchAppUrlButton = new Button
                {
                    Text = "LaunchApp Url Test"
                };

                launchAppUrlButton.Clicked += (sender, e) =>
                {
                    string url = "https://www.amazon.es/pa%C3%B1ales-Dodot/s?ie=UTF8&page=1&rh=i%3Aaps%2Ck%3Apa%C3%B1ales%20Dodot";
                    IUriSchemeLauncherService service = ServiceLocator.Resolve<IUriSchemeLauncherService>();

                    // The URL is opened only when the launcher reports it can handle it; otherwise
                    // the click does nothing.
                    if (service.CanOpenAsync(url).Result)
                    {
                        service.OpenAsync(url).Wait();
                    }
                };

                settingsGrid.Children.Add(launchAppUrlButton, 0, 8);
                Grid.SetColumnSpan(launchAppUrlButton, 2);
            }
        }

        private void AddLaunchByPackageTestButton()
        {
            var settingsGrid = Content.FindByName<Grid>("SettingsGrid");

            if (settingsGrid != null)
            {
                var launchAppPackageButton = new Button
                {
                    Text = "LaunchApp Package Test"
                };
                launchAppPackageButton.Clicked += (s, e) =>
                {
                    var service = ServiceLocator.Resolve<IApplicationIdLauncherService>();
                    // If no launcher is registered, the click does nothing.
                    if (service != null)
                    {
                        service.OpenAsync("com.amazon.mShop.android.shopping").Wait();
                    }
                };

                settingsGrid.Children.Add(launchAppPackageButton, 0, 9);
                Grid.SetColumnSpan(launchAppPackageButton, 2);
            }
        }
    }
}

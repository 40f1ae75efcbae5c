/*
 * Bootstraps the Xamarin.Forms application. The constructor configures dependency injection from
 * the supplied modules, resolves services through ServiceLocator, applies the app culture, copies
 * it into the user configuration and initializes the background task manager. OnStart then runs
 * the startup steps in order: analytics, navigation setup, starting background tasks, then SignalR
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DravaLix.DependencyInjection.Abstractions.Standard;
using DravaLix.Mobile.AppStart;
using DravaLix.Mobile.Framework.Analytics;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.ViewModels.Configuration;
using DravaLix.Mobile.ViewModels.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DravaLix.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        private readonly IBackgroundTaskManager iBackgroundTaskManager;
        private readonly IUserConfigurationService iUserConfigurationService;
        private readonly IViewModelsConfiguration iViewModelsConfiguration;
        private readonly ISignalRSubscriptions iSignalRSubscriptions;

        public App(List<IModule> specificModule)
        {
            // Runs before InitializeComponent and before every ServiceLocator.Resolve call in this
            // class, with the modules the caller passes in.
            Startup.ConfigureApp(specificModule);
            InitializeComponent();

            iViewModelsConfiguration = ServiceLocator.Resolve<IViewModelsConfiguration>();
            iUserConfigurationService = ServiceLocator.Resolve<IUserConfigurationService>();
            iSignalRSubscriptions = ServiceLocator.Resolve<ISignalRSubscriptions>();
            CultureConfig.SetAppCulture(iViewModelsConfiguration.AppLanguages);

            // Read after SetAppCulture, so both values reflect the culture that call left current.
            iUserConfigurationService.CurrentTwoLetterISOLanguageName = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            iUserConfigurationService.CurrentCulture = CultureInfo.CurrentCulture.IetfLanguageTag;
            iBackgroundTaskManager = ServiceLocator.Resolve<IBackgroundTaskManager>();
            // Only initializes here; the manager is started later in OnStart, after navigation is
            // ready.
            iBackgroundTaskManager.Initialize();
        }

        protected override async void OnStart()
        {
            Analytics.Current.Init();
            // Handle when your app starts
            await InitNavigationAsync();
            await iBackgroundTaskManager.StartAsync();
            iSignalRSubscriptions.Initialize();
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }

        private async System.Threading.Tasks.Task InitNavigationAsync()
        {
            await ServiceLocator.Resolve<INavigationService>().InitializeAsync();
        }
    }
}

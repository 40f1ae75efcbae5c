/*
 * Adds the Android platform services, the device logger and the live chart to the collection that
 * ServiceLocator builds into one container. IoCModuleRegistration lists this module first, so any
 * module after it that registers the same service replaces these mappings.
 */
using Android.App;
using Android.Content;
using DravaLix.DependencyInjection.Abstractions.Standard;
using DravaLix.Mobile.Base.Android.Configuration;
using DravaLix.Mobile.Base.Droid.Configuration;
using DravaLix.Mobile.Base.Droid.Extensions;
using DravaLix.Mobile.Base.Droid.Framework.Logging;
using DravaLix.Mobile.Base.Droid.LiveChart;
using DravaLix.Mobile.Base.Droid.Services;
using DravaLix.Mobile.Framework.Logging;
using DravaLix.Mobile.Framework.Services.Contracts;

namespace DravaLix.Mobile.Base.Droid.IoC
{
    /// <summary>
    /// Singletons share one instance across the app.
    /// </summary>
    public class IoCModule : IModule
    {

        public void Register(IServiceCollection services)
        {
            // The full name is needed because two configuration namespaces are imported; this
            // picks the class from the Base.Android one.
            services.AddSingleton<IAndroidConfiguration, DravaLix.Mobile.Base.Android.Configuration.AndroidConfiguration>();
            services.AddSingleton<ITextFileManager, TextFileManager>();
            services.AddSingleton<IAdsManager, AdsManager>();
            services.AddTransient<IInterstitialAdManager, InterstitialAdManager>();
            services.AddSingleton<ICloseApplication, CloseApplication>();
            // Qualified to tell it apart from Android.App.NotificationManager, which the
            // Android.App import also brings in.
            services.AddSingleton<INotificationManager, Services.NotificationManager>();
            services.AddSingleton<IKeyboardService, KeyboardService>();
            services.AddSingleton<IApplicationIdLauncherService, ApplicationIdLauncherService>();
            // AnalyticsTracker resolves this on each Init and TrackScreen call, so being
            // transient, each call gets a new instance.
            services.AddTransient<IAnalyticsService, AnalyticsService>();
            services.AddSingleton<IPopupUtilsService, PopupUtilsService>();

            // Logging
            services.AddSingleton<ILoggerConfig, LoggerConfig>();
            services.AddSingleton<IDeviceLogger, DeviceLogger>();

            //LiveChart
            services.AddTransient<IFinancialChart, FinancialChart>();
        }

    }
}

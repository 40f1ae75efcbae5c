/*
 * An abstract Xamarin.Forms Android activity that runs the app's startup in OnCreate. The subclass
 * supplies layouts and the Forms application, and the base class handles plugins, configuration,
 * services, Firebase, ads, the notification channel and charts around those two steps. The order
 * of steps matters. The services are resolved from the ServiceLocator only after
 * CreateApplication, and every later step reads the fields filled there. The unhandled-exception
 * handler is attached first and removed in OnDestroy, and it writes to the console until the
 * logger exists.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using CarouselView.FormsPlugin.Android;
using Firebase;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Base.Android.Configuration;
using DravaLix.Mobile.Base.Droid.Configuration;
using DravaLix.Mobile.Base.Droid.Services.Contracts;
using DravaLix.Mobile.Framework.Events;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Framework.Threading;
using Plugin.CurrentActivity;
using Rg.Plugins.Popup;
using SciChart.Charting.Visuals;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace DravaLix.Mobile.Base.Android
{
    /// <summary>
    /// Portrait by default. Because the activity declares orientation and screen-size changes
    /// itself, rotating does not recreate it. The orientation switch in SubscribeChangeOrientation
    /// therefore does not rerun OnCreate.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public abstract class BaseActivity : FormsAppCompatActivity
    {
        #region Private Variables 

        /// <summary>
        /// These four fields stay null until OnCreate resolves them after CreateApplication.
        /// Everything that reads them runs after that point.
        /// </summary>
        private ILogger iLogger;
        private IAndroidConfiguration iConfiguration;
        private IMessaging iMessaging;
        private IAppManager appManager;

        #endregion

        #region Protected Methods / Funtions

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            CrossCurrentActivity.Current.Init(this, savedInstanceState);

            // Attached before the remaining startup steps, so an unhandled failure in any of them
            // still reaches the handler.
            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;

            // The subclass runs SetLayouts before configuration and packages are loaded, and
            // CreateApplication only after both.
            SetLayouts();

            ConfigurationLoader.LoadInitial();

            InitializePackagesBase(savedInstanceState);

            CreateApplication(savedInstanceState);

            iLogger = ServiceLocator.Resolve<ILogger>();
            iConfiguration = ServiceLocator.Resolve<IAndroidConfiguration>();
            iMessaging = ServiceLocator.Resolve<IMessaging>();
            appManager = ServiceLocator.Resolve<IAppManager>();

            // A Firebase failure is logged and startup continues. The ads initialization below has
            // no such guard.
            try
            {
                FirebaseApp.InitializeApp(ApplicationContext);
            }
            catch (System.Exception exception)
            {
                var message = "Error initializing Firebase.";
                iLogger.LogError(exception, message);
            }

            global::Android.Gms.Ads.MobileAds.Initialize(ApplicationContext, iConfiguration.MobileAdsApplicationCode);

            // The result is ignored. The method does its own logging, and for errors the user
            // cannot resolve it closes the activity's task.
            IsPlayServicesAvailable();
            CreateNotificationChannel();

            InitializeSciChart();
            SubscribeChangeOrientation();
        }

        /// <summary>
        /// The handler on the app-wide event goes with the activity, so a recreated activity does
        /// not add a second one and this one can be collected.
        /// </summary>
        protected override void OnDestroy()
        {
            AppDomain.CurrentDomain.UnhandledException -= UnhandledExceptionHandler;
            base.OnDestroy();
        }

        protected abstract void CreateApplication(Bundle savedInstanceState);
        protected abstract void SetLayouts();

        #endregion

        #region Private Methods / Funtions  

        /// <summary>
        /// For Success it logs at debug level and returns true. For a user-resolvable code it logs
        /// the platform's error text and returns false, and the activity stays open. For any other
        /// code it logs, calls FinishAffinity and also returns false.
        /// </summary>
        public bool IsPlayServicesAvailable()
        {
            int resultCode = global::Android.Gms.Common.GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != global::Android.Gms.Common.ConnectionResult.Success)
            {
                if (global::Android.Gms.Common.GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                {
                    iLogger.LogError(global::Android.Gms.Common.GoogleApiAvailability.Instance.GetErrorString(resultCode));
                }
                else
                {
                    iLogger.LogError("This device is not supported because Google Play Services are not available.");
                    FinishAffinity();
                }

                return false;
            }

            iLogger.LogDebug("Google Play Services is available.");
            return true;
        }

        private void InitializePackagesBase(Bundle savedInstanceState)
        {
            Popup.Init(this, savedInstanceState);

            // OnCreate runs on the Android main thread, so this hands ThreadHelper the UI thread's
            // synchronization context.
            ThreadHelper.Init(System.Threading.SynchronizationContext.Current);

            CarouselViewRenderer.Init();
        }

        private void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs eventArgs)
        {
            // The original exception becomes the inner exception. If ExceptionObject is not an
            // Exception, the inner exception is null.
            var exception = new System.Exception("UnhandledExceptionHandler", eventArgs?.ExceptionObject as System.Exception);
            // Before the services are resolved there is no logger yet, so the error goes to the
            // console.
            if (iLogger == null)
                Console.WriteLine(exception);
            else
                iLogger.LogError(exception, "An Unhandled Exception ocurred.");
        }

        private void InitializeSciChart()
        {
            try
            {
                SciChartSurface.SetRuntimeLicenseKey(iConfiguration.SciChartLicenseKey);
            }
            catch (System.Exception exception)
            {
                var message = "Error setting the SciChart license key.";
                iLogger.LogError(exception, message);
            }
        }

        private void CreateNotificationChannel()
        {
            // Notification channels exist only from API 26 (Oreo). On older versions there is
            // nothing to create.
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
                return;

            // The channel ID comes from the app-specific IAppManager, so each app supplies its
            // own.
            var channel = new NotificationChannel(appManager.ChannelId, "FCM Notifications", NotificationImportance.Default)
            {
                Description = "Firebase Cloud Messages appear in this channel."
            };

            var notificationManager = (NotificationManager)GetSystemService(NotificationService);
            notificationManager.CreateNotificationChannel(channel);
        }

        private void SubscribeChangeOrientation()
        {
            // Only messages named ChangeToLandscape or ChangeToPortrait from a LiveChartView
            // change the requested orientation. The activity is the subscriber.
            iMessaging.Subscribe<Presentation.Views.LiveChartView>(this, "ChangeToLandscape", (sender) =>
               {
                   RequestedOrientation = ScreenOrientation.Landscape;
               }, null);
            iMessaging.Subscribe<Presentation.Views.LiveChartView>(this, "ChangeToPortrait", (sender) =>
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            }, null);
        }

        #endregion
    }
}

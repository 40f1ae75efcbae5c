// Stand-in for Mono.Android's Android.App: activities and their lifecycle, driven by the host
// through Instrumentation as Android's activity manager would, plus the notification types.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) => Actions = actions;

        public string[] Actions { get; }
    }

    public interface IActivityLifecycleCallbacks
    {
        void OnActivityCreated(Activity activity, Bundle savedInstanceState);
        void OnActivityStarted(Activity activity);
        void OnActivityResumed(Activity activity);
        void OnActivityPaused(Activity activity);
        void OnActivityStopped(Activity activity);
        void OnActivityDestroyed(Activity activity);
    }

    public class Application : Context
    {
        private readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();

        internal readonly List<Activity> Running = new List<Activity>();

        public static Context Context { get; set; }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => callbacks.Add(callback);

        internal void Notify(Action<IActivityLifecycleCallbacks> action) => callbacks.ToList().ForEach(action);
    }

    /// <summary>Drives an activity through its lifecycle, as the system does.</summary>
    public class Instrumentation
    {
        public void CallActivityOnCreate(Activity activity, Bundle bundle)
        {
            activity.OnCreate(bundle);
            activity.Application?.Notify(c => c.OnActivityCreated(activity, bundle));
        }

        public void CallActivityOnStart(Activity activity)
        {
            activity.OnStart();
            activity.Application?.Notify(c => c.OnActivityStarted(activity));
        }

        public void CallActivityOnResume(Activity activity)
        {
            activity.OnResume();
            activity.Application?.Notify(c => c.OnActivityResumed(activity));
        }

        public void CallActivityOnPause(Activity activity)
        {
            activity.OnPause();
            activity.Application?.Notify(c => c.OnActivityPaused(activity));
        }

        public void CallActivityOnStop(Activity activity)
        {
            activity.OnStop();
            activity.Application?.Notify(c => c.OnActivityStopped(activity));
        }

        public void CallActivityOnDestroy(Activity activity)
        {
            activity.OnDestroy();
            activity.Application?.Notify(c => c.OnActivityDestroyed(activity));
        }
    }

    public class Activity : Context
    {
        private ScreenOrientation requestedOrientation;

        /// <summary>The app the activity runs in: the application context it was started from.</summary>
        public Application Application { get; internal set; }

        public Context ApplicationContext => Application.Context;

        public Intent Intent { get; internal set; }

        public View CurrentFocus { get; set; }

        public Window Window { get; } = new Window();

        public bool IsFinishing { get; private set; }

        public override string PackageName => Application.Context?.PackageName;

        public override Content.Res.AssetManager Assets => Application.Context?.Assets;

        public ScreenOrientation RequestedOrientation
        {
            get => requestedOrientation;
            set
            {
                requestedOrientation = value;
                Console.WriteLine($"[Activity] {GetType().Name} orientation {value}");
            }
        }

        /// <summary>
        /// Android throws if an override does not call this base method; here nothing checks, and
        /// such an activity is simply left out of Running, so FinishAffinity never reaches it.
        /// </summary>
        protected internal virtual void OnCreate(Bundle savedInstanceState) => Application?.Running.Add(this);
        protected internal virtual void OnStart() { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnStop() { }
        protected internal virtual void OnDestroy() => Application?.Running.Remove(this);

        public virtual void OnBackPressed() => Finish();

        /// <summary>
        /// Runs pause, stop and destroy at once, before Finish returns; on Android, finishing only
        /// asks the system, which calls those callbacks later.
        /// </summary>
        public void Finish()
        {
            if (IsFinishing)
                return;
            IsFinishing = true;
            Console.WriteLine($"[Activity] {GetType().Name} finished");
            var instrumentation = new Instrumentation();
            instrumentation.CallActivityOnPause(this);
            instrumentation.CallActivityOnStop(this);
            instrumentation.CallActivityOnDestroy(this);
        }

        /// <summary>Finishes this activity and every one below it: the app closes.</summary>
        public void FinishAffinity() => Application?.Running.ToList().ForEach(a => a.Finish());

        /// <summary>Starts the activity the intent names on the main thread, after the current work; one marked NoHistory is finished when it is left.</summary>
        public override void StartActivity(Intent intent)
        {
            base.StartActivity(intent);
            var previous = this;
            Post(() =>
            {
                if (previous.GetType().GetCustomAttributes(typeof(ActivityAttribute), true).OfType<ActivityAttribute>().Any(a => a.NoHistory))
                    previous.Finish();
            });
        }

        internal static void Post(Action action)
        {
            var context = SynchronizationContext.Current;
            if (context == null)
                action();
            else
                context.Post(_ => action(), null);
        }
    }

    public class Service : Context
    {
    }

    public enum NotificationImportance
    {
        Default = 3
    }

    public class NotificationChannel
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
        public string Description { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly Dictionary<string, NotificationChannel> Channels = new Dictionary<string, NotificationChannel>();

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            Channels[channel.Id] = channel;
            Console.WriteLine($"[Notification] channel {channel.Id} ({channel.Name})");
        }
    }

    public class Notification : Java.Lang.Object
    {
        public string ChannelId { get; set; }
        public int SmallIcon { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public bool AutoCancel { get; set; }
        public PendingIntent ContentIntent { get; set; }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 1073741824
    }

    public class PendingIntent : Java.Lang.Object
    {
        public Intent Intent { get; private set; }

        /// <summary>
        /// The request code and flags are ignored and a new object comes back each time, so OneShot
        /// has no effect; Android hands back a matching existing PendingIntent and lets a OneShot
        /// one be used only once.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            new PendingIntent { Intent = intent };
    }
}

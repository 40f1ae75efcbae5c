// Stand-in for Firebase (app, instance id, cloud messaging, analytics): topic subscriptions are
// kept in the app's data folder, as the service keeps a device's topics, and reported; screens
// and events are reported; a message is delivered when one is sent (FirebaseMessaging.Send, the
// cloud's side), to the app's messaging service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase
{
    public class FirebaseApp : Java.Lang.Object
    {
        public static FirebaseApp InitializeApp(Context context) => new FirebaseApp();
    }
}

namespace Firebase.Iid
{
    public class FirebaseInstanceIdService : Service
    {
        public virtual void OnTokenRefresh()
        {
        }
    }

    public class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        public string Token { get; } = Guid.NewGuid().ToString("N");
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessaging : Java.Lang.Object
    {
        private static readonly object gate = new object();

        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

        /// <summary>The file of the app's topics, one a line, beside its settings.</summary>
        private static string TopicsFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "FirebaseTopics.txt");

        private static HashSet<string> Topics() => File.Exists(TopicsFile) ? new HashSet<string>(File.ReadAllLines(TopicsFile)) : new HashSet<string>();

        public void SubscribeToTopic(string topic)
        {
            lock (gate)
                File.WriteAllLines(TopicsFile, Topics().Append(topic).Distinct());
            Console.WriteLine($"[Firebase] subscribed to topic {topic}");
        }

        public void UnsubscribeFromTopic(string topic)
        {
            lock (gate)
                File.WriteAllLines(TopicsFile, Topics().Where(t => t != topic));
            Console.WriteLine($"[Firebase] unsubscribed from topic {topic}");
        }

        /// <summary>
        /// The cloud's side: delivers a message sent to a topic, or to this device when the topic is
        /// null, to the app's messaging service (the Service with the MESSAGING_EVENT intent filter),
        /// and only when the app is subscribed to the topic.
        /// </summary>
        public static bool Send(string topic, RemoteMessage message)
        {
            lock (gate)
            {
                if (topic != null && !Topics().Contains(topic))
                    return false;
            }
            Type[] Types(Assembly assembly)
            {
                try { return assembly.GetTypes(); }
                catch (ReflectionTypeLoadException exception) { return exception.Types.Where(t => t != null).ToArray(); }
            }
            var service = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types).FirstOrDefault(t => typeof(FirebaseMessagingService).IsAssignableFrom(t)
                && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains("com.google.firebase.MESSAGING_EVENT")));
            if (service == null)
                return false;
            ((FirebaseMessagingService)Activator.CreateInstance(service)).OnMessageReceived(message);
            return true;
        }
    }

    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }

    /// <summary>A message as cloud messaging hands it to the app: its notification part and its data.</summary>
    public class RemoteMessage : Java.Lang.Object
    {
        private readonly Notification notification;

        public RemoteMessage(Notification notification, IDictionary<string, string> data)
        {
            this.notification = notification;
            Data = data ?? new Dictionary<string, string>();
        }

        public IDictionary<string, string> Data { get; }

        public Notification GetNotification() => notification;

        public class Notification : Java.Lang.Object
        {
            public string Title { get; set; }
            public string Body { get; set; }
            public string BodyLocalizationKey { get; set; }
            public string TitleLocalizationKey { get; set; }
            public string Tag { get; set; }
            public string Sound { get; set; }
            public string Icon { get; set; }
            public string ClickAction { get; set; }
            public string Color { get; set; }
            public Android.Net.Uri Link { get; set; }
            public string[] BodyLocalizationArgs { get; set; }
            public string[] TitleLocalizationArgs { get; set; }

            public string[] GetBodyLocalizationArgs() => BodyLocalizationArgs;

            public string[] GetTitleLocalizationArgs() => TitleLocalizationArgs;
        }
    }
}

namespace Firebase.Analytics
{
    public class FirebaseAnalytics : Java.Lang.Object
    {
        public static class Param
        {
            public const string ItemId = "item_id";
            public const string ContentType = "content_type";
        }

        public static class Event
        {
            public const string SelectContent = "select_content";
        }

        private static readonly FirebaseAnalytics instance = new FirebaseAnalytics();

        public static FirebaseAnalytics GetInstance(Context context) => instance;

        public void SetCurrentScreen(Activity activity, string screenName, string screenClassOverride) =>
            Console.WriteLine($"[Analytics] screen {screenName}");

        public void LogEvent(string name, Bundle parameters) =>
            Console.WriteLine($"[Analytics] event {name} {string.Join(",", parameters.KeySet())}");
    }
}

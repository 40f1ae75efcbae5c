// Stand-in for the Android support libraries: AppCompatActivity, the bottom navigation bar and
// notifications, which are reported on standard output as they are posted.
using System;
using System.Linq;
using Android.App;
using Android.Content;

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Activity
    {
    }
}

namespace Android.Support.Design.Widget
{
    public class BottomNavigationView : Views.ViewGroup
    {
        public BottomNavigationView(Context context) : base(context)
        {
        }
    }
}

namespace Android.Support.V4.App
{
    public static class NotificationCompat
    {
        public class Builder : Java.Lang.Object
        {
            private readonly Notification notification;

            public Builder(Context context, string channelId) => notification = new Notification { ChannelId = channelId };

            public Builder SetSmallIcon(int icon) { notification.SmallIcon = icon; return this; }

            public Builder SetContentTitle(string title) { notification.Title = title; return this; }

            public Builder SetContentText(string text) { notification.Text = text; return this; }

            public Builder SetAutoCancel(bool autoCancel) { notification.AutoCancel = autoCancel; return this; }

            public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }

            /// <summary>
            /// Returns the same object each time, so setter calls after Build change a notification
            /// already built; Android's Build makes a new one.
            /// </summary>
            public Notification Build() => notification;
        }
    }

    public class NotificationManagerCompat : Java.Lang.Object
    {
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();

        /// <summary>Prints the notification, with the activity its tap opens and the extras that activity gets.</summary>
        public void Notify(int id, Notification notification)
        {
            var intent = notification.ContentIntent?.Intent;
            var extras = intent == null || intent.Extras.Count == 0 ? "" : " with " + string.Join(", ", intent.Extras.Select(e => $"{e.Key}={(e.Value is string[] values ? string.Join("|", values) : e.Value)}"));
            Console.WriteLine($"[Notification] #{id} on {notification.ChannelId}: {notification.Title} - {notification.Text} (opens {intent?.Component?.Name}{extras})");
        }
    }
}

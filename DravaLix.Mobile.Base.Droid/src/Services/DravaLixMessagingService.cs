/*
 * Turns incoming Firebase Cloud Messaging messages into local Android notifications. The non-empty
 * fields of the notification payload are collected into one dictionary, followed by any
 * data-payload entries whose keys are still free. If the dictionary holds a title or a body, every
 * entry becomes an extra on an intent to the app's main activity. That intent is wrapped in a
 * one-shot pending intent and posted with the title and text. The logger and IAppManager are
 * resolved from the service locator for each message, and nothing happens when either is null.
 */
using Android.App;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using Android.Content;
using Android.Support.V4.App;
using System.Linq;
using DravaLix.Mobile.Base.Droid.Services.Contracts;
using Firebase.Messaging;
using System.Collections.Generic;

namespace DravaLix.Mobile.Base.Droid.Services
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class DravaLixMessagingService : FirebaseMessagingService
    {
        public override void OnMessageReceived(RemoteMessage message)
        {
            var logger = ServiceLocator.Resolve<ILogger>();
            var iAppManager = ServiceLocator.Resolve<IAppManager>();
            if (iAppManager != null && logger != null && message != null)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                var notification = message.GetNotification();
                // This line runs before the null check, so the null-conditional access keeps a
                // message without a notification payload from throwing here.
                logger.LogDebug($"Receiving notification: {notification?.Title} - {notification?.Body}");
                if (notification != null)
                {
                    if (!string.IsNullOrEmpty(notification.Body))
                    {
                        parameters.Add("body", notification.Body);
                    }
                    if (!string.IsNullOrEmpty(notification.BodyLocalizationKey))
                    {
                        parameters.Add("body_loc_key", notification.BodyLocalizationKey);
                    }
                    // Localization argument arrays are stored only when they are non-null and have
                    // at least one element.
                    var bodyLocalizationArgs = notification.GetBodyLocalizationArgs();
                    if (bodyLocalizationArgs != null && bodyLocalizationArgs.Any())
                    {
                        parameters.Add("body_loc_args", bodyLocalizationArgs);
                    }
                    if (!string.IsNullOrEmpty(notification.Title))
                    {
                        parameters.Add("title", notification.Title);
                    }
                    if (!string.IsNullOrEmpty(notification.TitleLocalizationKey))
                    {
                        parameters.Add("title_loc_key", notification.TitleLocalizationKey);
                    }
                    var titleLocalizationArgs = notification.GetTitleLocalizationArgs();
                    if (titleLocalizationArgs != null && titleLocalizationArgs.Any())
                    {
                        parameters.Add("title_loc_args", titleLocalizationArgs);
                    }

                    if (!string.IsNullOrEmpty(notification.Tag))
                    {
                        parameters.Add("tag", notification.Tag);
                    }
                    if (!string.IsNullOrEmpty(notification.Sound))
                    {
                        parameters.Add("sound", notification.Sound);
                    }
                    if (!string.IsNullOrEmpty(notification.Icon))
                    {
                        parameters.Add("icon", notification.Icon);
                    }
                    // Only the path of the link URI is kept, under "link_path".
                    if (notification.Link != null)
                    {
                        parameters.Add("link_path", notification.Link.Path);
                    }
                    if (!string.IsNullOrEmpty(notification.ClickAction))
                    {
                        parameters.Add("click_action", notification.ClickAction);
                    }
                    if (!string.IsNullOrEmpty(notification.Color))
                    {
                        parameters.Add("color", notification.Color);
                    }
                }
                //Extra parameters
                foreach (var p in message.Data)
                {
                    // Notification fields win over data entries with the same key, because the
                    // first value added is kept; for example, a data "title" is ignored when the
                    // notification carries a title.
                    if (!parameters.ContainsKey(p.Key))
                    {
                        parameters.Add(p.Key, p.Value);
                    }
                }
                // For example, a data-only message with just a "body" entry still posts a
                // notification, while one whose only keys are "tag" and "icon" posts nothing.
                if (ContainsRequiredKeys(parameters))
                {
                    var intent = new Intent(this, iAppManager.MainActivityType);
                    // ClearTop makes an existing main activity in the task come to the top,
                    // finishing the activities above it.
                    intent.AddFlags(ActivityFlags.ClearTop);
                    // The collected parameters go with the intent, so the activity it opens can
                    // read the message's data.
                    foreach (var parameter in parameters)
                    {
                        if (parameter.Value is string[] values)
                        {
                            intent.PutExtra(parameter.Key, values);
                        }
                        else
                        {
                            // Any value that isn't a string array is sent as its ToString text.
                            intent.PutExtra(parameter.Key, parameter.Value.ToString());
                        }
                    }
                    // The pending intent can be used only once, and Notify below reuses the same
                    // NotificationId, so a newer message replaces a notification that is still
                    // shown.
                    var pendingIntent = PendingIntent.GetActivity(this, iAppManager.NotificationId, intent, PendingIntentFlags.OneShot);
                    var notificationBuilder = new NotificationCompat.Builder(this, iAppManager.ChannelId)
                    .SetSmallIcon(iAppManager.LauncherIconResource)
                    .SetContentTitle(parameters.Keys.Contains("title") ? parameters["title"].ToString() : "")
                    .SetContentText(parameters.Keys.Contains("body") ? parameters["body"].ToString() : "")
                    .SetAutoCancel(true)
                    .SetContentIntent(pendingIntent);

                    var notificationManager = NotificationManagerCompat.From(this);
                    notificationManager.Notify(iAppManager.NotificationId, notificationBuilder.Build());
                }
            }
        }

        // True when either key is present; both are not needed.
        private bool ContainsRequiredKeys(Dictionary<string, object> parameters)
        {
            var requiredKeys = new List<string>()
            {
                "body",
                "title"
            };
            return parameters.Any(p => requiredKeys.Contains(p.Key));
        }
    }
}

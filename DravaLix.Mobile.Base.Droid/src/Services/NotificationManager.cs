/*
 * Subscribes the device to Firebase Cloud Messaging topics and unsubscribes it from them. Each
 * call returns an already completed task: true when the Firebase call returns without throwing,
 * and false after an exception it throws has been logged.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.Services.Contracts;
using Firebase.Messaging;
using DravaLix.Practices.Common.Standard.Utility;
using System;
using System.Threading.Tasks;

namespace DravaLix.Mobile.Base.Droid.Services
{
    public class NotificationManager : INotificationManager
    {
        #region Variables

        private readonly ILogger iLogger;

        #endregion

        #region Builder

        public NotificationManager(ILogger iLogger)
        {
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
        }

        #endregion

        #region INotificationManager implementations

        public Task<bool> SubscribeTopicFirebase(string channel)
        {
            try
            {
                FirebaseMessaging.Instance.SubscribeToTopic(channel);
                return Task.FromResult(true);
            }
            catch (Exception e)
            {
                // The exception is logged and reported as false instead of being rethrown to the
                // caller.
                iLogger.LogError(e, "Fail try SubscribeAsync topic");
                return Task.FromResult(false);
            }
        }

        public Task<bool> UnsubscribeTopicFirebase(string channel)
        {
            try
            {
                FirebaseMessaging.Instance.UnsubscribeFromTopic(channel);
                return Task.FromResult(true);
            }
            catch (Exception e)
            {
                // Same handling as subscribing: the exception is logged and the caller gets false.
                iLogger.LogError(e, "Fail try unsubscribeAsync topic");
                return Task.FromResult(false);
            }
        }

        #endregion
    }
}

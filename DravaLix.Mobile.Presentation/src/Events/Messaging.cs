/*
 * Wraps Xamarin.Forms MessagingCenter behind IMessaging so callers can send and subscribe through
 * an injected service. Every method forwards straight to the static MessagingCenter members, so
 * all instances share one set of subscriptions.
 */
using System;
using DravaLix.Mobile.Framework.Events;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Events
{
    public class Messaging : MessagingCenter, IMessaging
    {
        public void Send<TSender>(TSender sender, string message) where TSender : class
        {
            MessagingCenter.Send(sender, message);
        }

        public void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class
        {
            MessagingCenter.Send(sender, message, args);
        }

        /// <summary>
        /// MessagingCenter matches a message by its text together with TSender and TArgs, so a
        /// subscriber only hears Send calls that use the same type arguments. A non-null source
        /// limits the callback to messages sent by that object.
        /// </summary>
        public void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender source = null) where TSender : class
        {
            MessagingCenter.Subscribe(subscriber, message, callback, source);
        }

        public void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class
        {
            MessagingCenter.Subscribe(subscriber, message, callback, source);
        }

        /// <summary>
        /// Unsubscribe must repeat the TSender and TArgs used in Subscribe, or it removes nothing.
        /// </summary>
        public void Unsubscribe<TSender, TArgs>(object subscriber, string message) where TSender : class
        {
            MessagingCenter.Unsubscribe<TSender, TArgs>(subscriber, message);
        }

        public void Unsubscribe<TSender>(object subscriber, string message) where TSender : class
        {
            MessagingCenter.Unsubscribe<TSender>(subscriber, message);
        }
    }
}

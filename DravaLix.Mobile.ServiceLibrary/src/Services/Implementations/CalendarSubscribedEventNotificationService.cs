/*
 * Maps an event Guid to a Firebase topic name and subscribes or unsubscribes through the
 * notification manager, but only when the connectivity manager reports a connection; each method
 * returns the manager's result, or false when offline.
 */
using System;
using System.Threading.Tasks;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ServiceLibrary.Services.Implementations
{
	public class CalendarSubscribedEventNotificationService : ICalendarSubscribedEventNotificationService
	{
		private readonly INotificationManager iNotificationManager;
		private readonly IConnectivityManager iConnectivityManager;

		public CalendarSubscribedEventNotificationService(INotificationManager iNotificationManager, IConnectivityManager iConnectivityManager)
		{
			this.iNotificationManager = Guard.ArgumentNotNullAndReturn(iNotificationManager, nameof(iNotificationManager));
			this.iConnectivityManager = Guard.ArgumentNotNullAndReturn(iConnectivityManager, nameof(iConnectivityManager));
		}

		/// <summary>
		/// Returns false without trying when offline.
		/// </summary>
		public async Task<bool> Subscribe(Guid eventId)
		{
			if (!iConnectivityManager.IsConnected)
			{
				return false;
			}

			// Topic name is "FX" plus the event Guid, all upper-cased; Unsubscribe must build the
			// same name.
			return await iNotificationManager.SubscribeTopicFirebase($"FX{eventId.ToString()}".ToUpper());
		}

		public async Task<bool> Unsubscribe(Guid eventId)
		{
			if (!iConnectivityManager.IsConnected)
			{
				return false;
			}

			// The topic must be built exactly as in Subscribe, with the same "FX" prefix and
			// upper-casing, or this call targets a different topic than the one the event was
			// subscribed to.
			return await iNotificationManager.UnsubscribeTopicFirebase($"FX{eventId.ToString()}".ToUpper());
		}
	}
}

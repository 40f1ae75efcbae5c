/*
 * Subscribes to or unsubscribes from notifications for an event by its Guid; both calls return a
 * bool.
 */
using System;
using System.Threading.Tasks;

namespace DravaLix.Mobile.ServiceLibrary.Services.Contracts
{
    public interface ICalendarSubscribedEventNotificationService
    {
        Task<bool> Subscribe(Guid eventId);

        Task<bool> Unsubscribe(Guid eventId);
    }
}

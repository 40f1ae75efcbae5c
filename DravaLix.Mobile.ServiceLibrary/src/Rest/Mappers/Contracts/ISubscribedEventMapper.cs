/*
 * Builds a calendar Event from a SubscribedEvent; both types come from the calendar domain.
 */
using DravaLix.Mobile.Domain.Entities.Calendar;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts
{
    public interface ISubscribedEventMapper
    {
        Event Convert(SubscribedEvent source);
    }
}

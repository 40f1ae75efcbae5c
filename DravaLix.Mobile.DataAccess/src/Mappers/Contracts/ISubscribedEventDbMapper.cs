/*
 * Turns a domain Event into a stored row, but turns a stored row back into a SubscribedEvent.
 */
using DravaLix.Mobile.DataAccess.EntityDb;
using DravaLix.Mobile.Domain.Entities.Calendar;

namespace DravaLix.Mobile.DataAccess.Mappers.Contracts
{
    public interface ISubscribedEventDbMapper
    {
        SubscribedEventDb Convert(Event source);
        SubscribedEvent Convert(SubscribedEventDb source);
    }
}

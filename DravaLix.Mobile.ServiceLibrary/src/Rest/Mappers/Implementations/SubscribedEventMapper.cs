/*
 * Builds a domain Event from a SubscribedEvent with only Id and Name set; every other Event
 * property keeps its default, and null gives null.
 */
using DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts;
using DravaLix.Mobile.Domain.Entities.Calendar;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Implementations
{
    public class SubscribedEventMapper : ISubscribedEventMapper
    {
        public Event Convert(SubscribedEvent source)
        {
            if (source == null)
            {
                return null;
            }

            return new Event
            {
                Id = source.Id,
                Name = source.Name
            };
        }
    }
}

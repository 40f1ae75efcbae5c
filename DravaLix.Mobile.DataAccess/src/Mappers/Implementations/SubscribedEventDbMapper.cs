/*
 * Converts a domain Event into a SubscribedEventDb row by turning its Id into text. It converts a
 * row back into a SubscribedEvent by parsing that text as a Guid. A null input yields null in both
 * directions.
 */
using System;
using DravaLix.Mobile.DataAccess.EntityDb;
using DravaLix.Mobile.DataAccess.Mappers.Contracts;
using DravaLix.Mobile.Domain.Entities.Calendar;

namespace DravaLix.Mobile.DataAccess.Mappers.Implementations
{
    public class SubscribedEventDbMapper : ISubscribedEventDbMapper
    {
        public SubscribedEventDb Convert(Event source)
        {
            if (source == null)
            {
                return null;
            }
            // Only Id and Name are kept; the Id is stored as its ToString text.
            return new SubscribedEventDb
            {
                Id = source.Id.ToString(),
                Name = source.Name
            };
        }

        public SubscribedEvent Convert(SubscribedEventDb source)
        {
            if (source == null)
            {
                return null;
            }
            // An Id that is not a valid Guid returns null instead of throwing; for example, an Id
            // of "abc" gives null.
            if (!Guid.TryParse(source.Id, out var eventId))
            {
                return null;
            }
            return new SubscribedEvent
            {
                Id = eventId,
                Name = source.Name
            };
        }
    }
}

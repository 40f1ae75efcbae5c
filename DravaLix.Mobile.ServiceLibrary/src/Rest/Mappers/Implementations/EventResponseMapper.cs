/*
 * Copies a calendar event from its REST response shape into the domain Event, one property for one
 * property of the same name, with no conversion or defaults; a null response gives null rather
 * than an empty Event.
 */
using DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;
using DravaLix.Mobile.Domain.Entities.Calendar;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Implementations
{
    public class EventResponseMapper : IEventResponseMapper
    {
        public Event Convert(EventResponse source)
        {
            // Null in, null out, so a caller mapping an EventDateResponse whose nested Event is
            // missing must check the result for null.
            if (source == null)
            {
                return null;
            }

            // Nullable values such as Potency, IsSpeech and IsReport are assigned without a
            // fallback, so a value absent from the response stays null in the Event.
            return new Event
            {
                Id = source.Id,
                Name = source.Name,
                Description = source.Description,
                HTMLDescription = source.HTMLDescription,
                CountryId = source.CountryId,
                InternationalCountryCode = source.InternationalCountryCode,
                CountryName = source.CountryName,
                EventTypeId = source.EventTypeId,
                EventTypeDescription = source.EventTypeDescription,
                Potency = source.Potency,
                PotencySymbol = source.PotencySymbol,
                CurrencyId = source.CurrencyId,
                CurrencySymbol = source.CurrencySymbol,
                Symbol = source.Symbol,
                IsSpeech = source.IsSpeech,
                IsReport = source.IsReport,
                RiseType = source.RiseType
            };
        }
    }
}

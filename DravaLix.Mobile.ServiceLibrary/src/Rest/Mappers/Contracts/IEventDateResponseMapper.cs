/*
 * Maps an EventDateResponse REST model to an EventDate entity from the calendar domain.
 */
using DravaLix.Mobile.Domain.Entities.Calendar;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts
{
    public interface IEventDateResponseMapper
    {
        EventDate Convert(EventDateResponse source);
    }
}

/*
 * Maps an EventResponse REST model to a calendar Event entity.
 */
using DravaLix.Mobile.Domain.Entities.Calendar;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts
{
    public interface IEventResponseMapper
    {
        Event Convert(EventResponse source);
    }
}

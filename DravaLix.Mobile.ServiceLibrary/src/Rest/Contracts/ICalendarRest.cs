/*
 * Calendar REST client: fetches event dates either by an EventDateFilterDto or singly by Guid,
 * with each result wrapped in SdkRestResponse.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities.Calendar;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Contracts
{
    public interface ICalendarRest
    {
        Task<SdkRestResponse<IEnumerable<EventDate>>> GetByFilterAsync(EventDateFilterDto filter);

        Task<SdkRestResponse<EventDate>> GetByIdAsync(Guid eventDateId);
    }
}

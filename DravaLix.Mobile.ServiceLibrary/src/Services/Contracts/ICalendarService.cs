/*
 * Calendar service contract mirroring ICalendarRest, but returning event dates directly instead of
 * inside SdkRestResponse.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities.Calendar;

namespace DravaLix.Mobile.ServiceLibrary.Services.Contracts
{
    public interface ICalendarService
    {
        Task<IEnumerable<EventDate>> GetByFilterAsync(EventDateFilterDto filter);

        Task<EventDate> GetByIdAsync(Guid eventDateId);
    }
}

/*
 * Converts calendar filters both ways between the domain CalendarFilter and its CalendarFilterDto
 * form.
 */
using System;
using DravaLix.Mobile.Domain.Entities.Calendar;
using DravaLix.Mobile.ViewModels.Models.DTOs;
namespace DravaLix.Mobile.ViewModels.Mappers.Contracts
{
    public interface ICalendarFilterMapper
    {
        CalendarFilter Convert(CalendarFilterDto source);

        CalendarFilterDto Convert(CalendarFilter source);
    }
}

/*
 * Contract for converting between the domain CalendarFilter and its stored CalendarFilterDb row,
 * in both directions.
 */
using DravaLix.Mobile.DataAccess.EntityDb;
using DravaLix.Mobile.Domain.Entities.Calendar;

namespace DravaLix.Mobile.DataAccess.Mappers.Contracts
{
    public interface ICalendarFilterDbMapper
    {
        CalendarFilterDb Convert(CalendarFilter source);
        CalendarFilter Convert(CalendarFilterDb source);
    }
}

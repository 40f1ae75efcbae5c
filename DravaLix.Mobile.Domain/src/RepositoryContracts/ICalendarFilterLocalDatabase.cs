/*
 * Local store for a single CalendarFilter: read it, save it or delete it, with no id taken.
 */
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.Entities.Calendar;

namespace DravaLix.Mobile.Domain.RepositoryContracts
{
    public interface ICalendarFilterLocalDatabase
    {
        Task<CalendarFilter> GetAsync();
        Task SaveAsync(CalendarFilter calendarFilter);
        Task DeleteAsync();
    }
}

/*
 * Local store of event subscriptions keyed by Guid. Saving takes a full Event, while reads return
 * SubscribedEvent with only Id and Name.
 */
using DravaLix.Mobile.Domain.Entities.Calendar;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DravaLix.Mobile.Domain.RepositoryContracts
{
    public interface ISubscribedEventLocalDatabase
    {
        Task<IEnumerable<SubscribedEvent>> GetAsync();
        Task<SubscribedEvent> GetByIdAsync(System.Guid eventId);
        Task SaveAsync(Event @event);
        Task DeleteAsync(System.Guid eventId);
        Task ClearAsync();
    }
}

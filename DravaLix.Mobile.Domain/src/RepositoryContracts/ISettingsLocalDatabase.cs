/*
 * Local store for the single SettingsApp record: read, save or clear it.
 */
using DravaLix.Mobile.Domain.Entities;
using System.Threading.Tasks;

namespace DravaLix.Mobile.Domain.RepositoryContracts
{
    public interface ISettingsLocalDatabase
    {
        Task<SettingsApp> GetAsync();
        Task SaveAsync(SettingsApp item);
        Task ClearAsync();
    }
}

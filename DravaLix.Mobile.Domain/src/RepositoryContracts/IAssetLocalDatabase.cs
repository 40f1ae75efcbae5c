/*
 * Local asset store contract: read all assets, read them by AssetFilterDto or by string id, save a
 * batch, and clear everything.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Domain.DTOs;

namespace DravaLix.Mobile.Domain.RepositoryContracts
{
    public interface IAssetLocalDatabase
    {
        Task<IEnumerable<Asset>> GetAsync();
        Task<IEnumerable<Asset>> GetAsync(AssetFilterDto filterDto);
        Task<Asset> GetByIdAsync(string id);
        Task SaveAsync(IEnumerable<Asset> item);
        Task ClearAsync();
    }
}

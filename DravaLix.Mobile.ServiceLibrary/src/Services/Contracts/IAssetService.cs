/*
 * Asset service contract: fetch all assets, the cached ones, a single asset by string id, or those
 * matching an AssetFilterDto.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.ServiceLibrary.Services.Contracts
{
    public interface IAssetService
    {
        Task<IEnumerable<Asset>> GetAsync();

        Task<IEnumerable<Asset>> GetCachedAsync();

        Task<Asset> GetByIdAsync(string id);

        Task<IEnumerable<Asset>> GetByFilterAsync(AssetFilterDto filter);
    }
}

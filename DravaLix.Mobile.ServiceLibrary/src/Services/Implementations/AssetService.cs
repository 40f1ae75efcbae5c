/*
 * Keeps a local asset cache in step with the server through ETag-conditional requests.
 * RefreshAssetsIfNeeded sends the stored ETag and replaces the whole cache only when the response
 * is marked New. GetAsync, GetByFilterAsync and GetByIdAsync refresh first and then read locally,
 * so each one may make a network call. GetCachedAsync reads the cache without refreshing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Domain.RepositoryContracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Contracts;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ServiceLibrary.Services.Implementations
{
	public class AssetService : IAssetService
	{
        private const string ETAG_KEY = "ASSETS";
        
		private readonly IAssetRest iAssetRest;
		private readonly IAssetLocalDatabase iAssetLocalDatabase;
		private readonly IEtagService iEtagService;
        
        public AssetService(IAssetRest iAssetRest, IAssetLocalDatabase iAssetLocalDatabase, IEtagService iEtagService)
		{
			this.iAssetRest = Guard.ArgumentNotNullAndReturn(iAssetRest, nameof(iAssetRest));
			this.iAssetLocalDatabase = Guard.ArgumentNotNullAndReturn(iAssetLocalDatabase, nameof(iAssetLocalDatabase));
			this.iEtagService = Guard.ArgumentNotNullAndReturn(iEtagService, nameof(iEtagService));
		}

		public async Task RefreshAssetsIfNeeded()
		{
			// Null when no ETag has been stored yet, as on first run.
			string etag = iEtagService.Get(ETAG_KEY);

			var response = await iAssetRest.GetAsync(etag);

			// Any other response type leaves both the cache and the stored ETag unchanged. In this
			// branch the ETag is saved first, and EtagService rejects a null or blank value, so
			// such a response throws before the cache is cleared.
			if (response.Type == Rest.Models.Enum.SdkResponseType.New)
			{
                // Clear all
                iEtagService.AddOrUpdate(ETAG_KEY, response.ETag);
				
                // Clearing before saving makes the cache hold exactly the latest response. An
                // empty or null asset list leaves the cache empty.
                await iAssetLocalDatabase.ClearAsync();
				
                var assets = response.Data;

				if (assets.IsNullOrEmpty() == false)
				{
					await iAssetLocalDatabase.SaveAsync(assets);
				}
			}
		}
        
		public async Task<IEnumerable<Asset>> GetAsync()
		{
			await RefreshAssetsIfNeeded();
			return await iAssetLocalDatabase.GetAsync();
		}

		public async Task<IEnumerable<Asset>> GetByFilterAsync(AssetFilterDto assetFilterDto)
		{
			await RefreshAssetsIfNeeded();
			return await iAssetLocalDatabase.GetAsync(assetFilterDto);
		}

		public async Task<Asset> GetByIdAsync(string id)
		{
            await RefreshAssetsIfNeeded();
            return await iAssetLocalDatabase.GetByIdAsync(id);
		}
        
        public async Task<IEnumerable<Asset>> GetCachedAsync()
        {
            // No refresh, so this may return stale or empty data.
            return await iAssetLocalDatabase.GetAsync();
        }
    }
}

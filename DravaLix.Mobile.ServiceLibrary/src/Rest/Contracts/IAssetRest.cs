/*
 * Asset REST client: GetAsync accepts an optional ETag, null by default, and returns the assets
 * wrapped in SdkRestResponse.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Contracts
{
    public interface IAssetRest
    {
        Task<SdkRestResponse<IEnumerable<Asset>>> GetAsync(string eTag = null);
    }
}

/*
 * Fetches the market-tools asset list from the mobile gateway, with conditional-GET support, and
 * turns it into domain Asset objects. GetAsync builds the resource path from an app configuration
 * flag and attaches the caller's ETag. It then sends the request through the base class's retry
 * helper, and deserializes and maps a successful body. Each call ends in one of three outcomes:
 * New with data and a fresh ETag, Cached on 304, or Error for anything else.
 */
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Framework.Extensions;
using DravaLix.Mobile.ServiceLibrary.Configuration.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Implementations.Base;
using DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Enum;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;
using DravaLix.Rest.Abstractions.Standard;
using DravaLix.Rest.Abstractions.Standard.Dtos;
using DravaLix.Serialization.Abstractions.Standard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using static DravaLix.Practices.Common.Standard.Utility.Guard;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Implementations
{
    public class AssetRest : BaseRest, IAssetRest
    {
        /// <summary>
        /// Kept here as well as in the base class because GetAsync reads the gateway base URL and
        /// the retry count from it.
        /// </summary>
        private readonly IRestConfiguration iRestConfiguration;
        private readonly IConvert iConvert;
        private readonly IAssetResponseMapper iAssetResponseMapper;
        private readonly IAppConfiguration iAppConfiguration;

        public AssetRest(IRestConfiguration iRestConfiguration, IRestClient iRestClient, IConvert iConvert, IAssetResponseMapper iAssetResponseMapper, IAppConfiguration iAppConfiguration)
            : base(iRestClient, iRestConfiguration)
        {

            this.iRestConfiguration = ArgumentNotNullAndReturn(iRestConfiguration, nameof(iRestConfiguration));
            this.iConvert = ArgumentNotNullAndReturn(iConvert, nameof(iConvert));
            this.iAssetResponseMapper = ArgumentNotNullAndReturn(iAssetResponseMapper, nameof(iAssetResponseMapper));
            this.iAppConfiguration = ArgumentNotNullAndReturn(iAppConfiguration, nameof(iAppConfiguration));
        }

        /// <summary>
        /// Pass the ETag returned by an earlier call so the server can answer 304, in which case
        /// the result is Cached and carries no Data.
        /// </summary>
        public async Task<SdkRestResponse<IEnumerable<Asset>>> GetAsync(string eTag = null)
        {
            var urlResource = GetResourceUrlAssets();

            var request = new RestRequest
            {
                Uri = new Uri(iRestConfiguration.MobileGatewayBaseUrl),
                Resource = urlResource,
                Method = Method.GET
            };

            request.AddETag(eTag);

            var response = await ExecuteRequestWithRetryAsync(request, iRestConfiguration.MaxRestRetry);

            if (response.IsResponseOk)
            {
                var assetsResponse = iConvert.DeserializeObject<AssetListResponse>(response.Content);
                // Data is a lazy projection, so the mapper runs again on every enumeration. A null
                // body or a missing Assets list yields null Data rather than an empty sequence.
                // The returned ETag should be kept for the next call.
                return new SdkRestResponse<IEnumerable<Asset>>
                {
                    Type = SdkResponseType.New,
                    Data = assetsResponse?.Assets?.Select(x => iAssetResponseMapper.Convert(x)),
                    ETag = response.GetETag()
                };
            }

            // Data and ETag are left unset here, so the caller should keep the list and tag it
            // already holds.
            if (response.StatusCode == HttpStatusCode.NotModified)
            {
                return new SdkRestResponse<IEnumerable<Asset>> { Type = SdkResponseType.Cached };
            }

            // Covers every other status once the retry helper has returned, with no data or ETag.
            return new SdkRestResponse<IEnumerable<Asset>> { Type = SdkResponseType.Error };
        }

        #region Private Methods

        /// <summary>
        /// Exactly one filter is always appended. With AssetsCrypto true the path is
        /// "/api/v1.0/markettools/assets?isCrypto=true"; otherwise it is
        /// "/api/v1.0/markettools/assets?isFollow=true".
        /// </summary>
        private string GetResourceUrlAssets() =>
            $"/api/v1.0/markettools/assets{(iAppConfiguration.AssetsCrypto ? "?isCrypto=true" : "?isFollow=true")}";

        private Asset ConvertAsset(AssetResponse x)
        {
            return iAssetResponseMapper.Convert(x);
        }

        #endregion
    }
}

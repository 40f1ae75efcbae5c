/*
 * Retrieves the push token from the gateway's markettools endpoint with a GET sent through the
 * base class retry path. On an OK status the body is deserialized, mapped to a PushToken and
 * returned together with the response's ETag. Otherwise an Error response with no data is
 * returned.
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
using System.Threading.Tasks;
using static DravaLix.Practices.Common.Standard.Utility.Guard;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Implementations
{
    public class PushTokenRest : BaseRest, IPushTokenRest
    {
        /// <summary>
        /// Duplicates the base class's configuration reference, which is private there; it supplies
        /// the base URL and the retry count.
        /// </summary>
        private readonly IRestConfiguration iRestConfiguration;
        private readonly IConvert iConvert;
        private readonly IPushTokenResponseMapper iPushTokenResponseMapper;

        public PushTokenRest(
            IRestConfiguration iRestConfiguration, 
            IRestClient iRestClient,
            IConvert iConvert,
            IPushTokenResponseMapper iPushTokenResponseMapper) :
            base(iRestClient, iRestConfiguration)
        {
            this.iRestConfiguration = ArgumentNotNullAndReturn(iRestConfiguration, nameof(iRestConfiguration));
            this.iConvert = ArgumentNotNullAndReturn(iConvert, nameof(iConvert));
            this.iPushTokenResponseMapper = ArgumentNotNullAndReturn(iPushTokenResponseMapper, nameof(iPushTokenResponseMapper));
        }

        public async Task<SdkRestResponse<PushToken>> GetToken()
        {
            SdkRestResponse<PushToken> response = null;

            var request = new RestRequest()
            {
                Uri = new Uri(iRestConfiguration.MobileGatewayBaseUrl),
                Resource = "/api/v1.0/markettools/pushtoken",
                Method = Method.GET
            };

            // The retry helper adds the authorization header, so this request sets none of its
            // own.
            RestResponse restResponse = await ExecuteRequestWithRetryAsync(request, iRestConfiguration.MaxRestRetry);

            if (restResponse.IsResponseOk)
            {
                var pushTokenResponse = iConvert.DeserializeObject<PushTokenResponse>(restResponse.Content);
                var pushToken = iPushTokenResponseMapper.Convert(pushTokenResponse);

                // Only the success path carries an ETag, which the GetETag extension takes from
                // the raw response; the error response leaves it unset.
                response = new SdkRestResponse<PushToken>()
                {
                    Type = SdkResponseType.New,
                    Data = pushToken,
                    ETag = restResponse.GetETag()
                };
            }
            else
            {
                // Covers every non-OK outcome, including the last status of an exhausted retry
                // loop; Data stays at its default.
                response = new SdkRestResponse<PushToken>()
                {
                    Type = SdkResponseType.Error
                };
            }

            return response;
        }
    }
}

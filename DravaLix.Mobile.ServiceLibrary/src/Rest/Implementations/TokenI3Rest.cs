/*
 * Supplies a TokenI3 from the mobile gateway and keeps it in memory between calls. A fetch happens
 * only when no token is cached or the cached one's ExpirationDate is at or before the local clock.
 * Otherwise the cached object is returned without a request. Failures are logged, not thrown.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.ServiceLibrary.Configuration.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Implementations.Base;
using DravaLix.Mobile.ServiceLibrary.Rest.Mappers.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Response;
using DravaLix.Rest.Abstractions.Standard;
using DravaLix.Rest.Abstractions.Standard.Dtos;
using DravaLix.Serialization.Abstractions.Standard;
using System;
using System.Threading.Tasks;
using Method = DravaLix.Rest.Abstractions.Standard.Dtos.Method;
using static DravaLix.Practices.Common.Standard.Utility.Guard;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Implementations
{
    public class TokenI3Rest : BaseRest, ITokenI3Rest
    {
        private readonly IRestConfiguration iRestConfiguration;
        private readonly ILogger iLogger;
        private readonly ITokenI3ResponseMapper iTokenI3ResponseMapper;
        private readonly IConvert iConvert;
        /// <summary>
        /// Cached token, replaced only after a successful fetch and never cleared, so it survives
        /// failed refreshes.
        /// </summary>
        private TokenI3 token;

        public TokenI3Rest(
            IRestConfiguration iRestConfiguration,
            IRestClient iRestClient,
            ILogger iLogger,
            ITokenI3ResponseMapper iTokenI3ResponseMapper,
            IConvert iConvert) :
            base(iRestClient, iRestConfiguration)
        {
            this.iRestConfiguration = ArgumentNotNullAndReturn(iRestConfiguration, nameof(iRestConfiguration));
            this.iLogger = ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
            this.iTokenI3ResponseMapper = ArgumentNotNullAndReturn(iTokenI3ResponseMapper, nameof(iTokenI3ResponseMapper));
            this.iConvert = ArgumentNotNullAndReturn(iConvert, nameof(iConvert));
        }

        public async Task<TokenI3> GetTokenAsync()
        {
            try
            {
                // The expiry check uses DateTime.Now, so ExpirationDate is compared against local
                // time.
                if (token == null || token.ExpirationDate <= DateTime.Now)
                {
                    var request = new RestRequest()
                    {
                        Uri = new Uri(iRestConfiguration.MobileGatewayBaseUrl),
                        Resource = "/api/v1.0/i3/token",
                        Method = Method.GET
                    };

                    RestResponse response = await ExecuteRequestWithRetryAsync(request, iRestConfiguration.MaxRestRetry);

                    // On a non-OK status the cache is left as it was, so the caller gets null on a
                    // first failure or the old, expired token on a later one.
                    if (response.IsResponseOk)
                    {
                        var responseToken = iConvert.DeserializeObject<TokenI3Response>(response.Content);
                        token =  iTokenI3ResponseMapper.Convert(responseToken);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the request, the deserializer or the mapper is logged and
                // swallowed, and the method still returns whatever is cached.
                iLogger.LogError(ex);
            }

            return token;
        }
    }
}

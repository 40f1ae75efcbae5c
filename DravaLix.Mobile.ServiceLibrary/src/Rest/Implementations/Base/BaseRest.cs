/*
 * Shared base for the REST wrappers. Derived classes build a RestRequest and pass it to
 * ExecuteRequestWithRetryAsync. That method adds the FXSMOB authorization header and re-sends the
 * request until the status is outside a retry list or the attempts run out. Both execute paths end
 * in the injected IRestClient.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Domain;
using DravaLix.Mobile.Framework.Extensions;
using DravaLix.Mobile.ServiceLibrary.Configuration.Contracts;
using DravaLix.Rest.Abstractions.Standard;
using DravaLix.Rest.Abstractions.Standard.Dtos;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using static DravaLix.Practices.Common.Standard.Utility.Guard;

namespace DravaLix.Mobile.ServiceLibrary.Rest.Implementations.Base
{
    public class BaseRest
    {
        private readonly IRestClient iRestClient;
        private readonly IRestConfiguration iRestConfiguration;
        /// <summary>
        /// Status codes that count as failed attempts in ExecuteRequestWithRetryAsync; any other
        /// status, including other error codes, ends the loop at once.
        /// </summary>
        private readonly List<HttpStatusCode> httpStatusCodesWorthRetrying;

        protected BaseRest(
            IRestClient iRestClient, 
            IRestConfiguration iRestConfiguration)
        {
            this.iRestClient = ArgumentNotNullAndReturn(iRestClient, nameof(iRestClient));
            this.iRestConfiguration = ArgumentNotNullAndReturn(iRestConfiguration, nameof(iRestConfiguration));
            this.httpStatusCodesWorthRetrying = new List<HttpStatusCode>
            {
                HttpStatusCode.RequestTimeout, // 408
                HttpStatusCode.InternalServerError, // 500
                HttpStatusCode.BadGateway, // 502
                HttpStatusCode.ServiceUnavailable, // 503
                HttpStatusCode.GatewayTimeout, // 504
                HttpStatusCode.BadRequest
            };
        }

        protected async Task<RestResponse> ExecuteRequestAsync(RestRequest request)
        {
            return await ExecuteRequestInternalAsync(request);
        }

        /// <summary>
        /// retryCount is the total number of attempts, not extra ones: with 3, a request that keeps
        /// returning 503 is sent three times and the last 503 response is returned. With 0 or less
        /// the loop never runs and null is returned.
        /// </summary>
        protected async Task<RestResponse> ExecuteRequestWithRetryAsync(RestRequest request, int retryCount)
        {
            RestResponse restResponse = null;
            // Added once before the loop, so every attempt sends the same request object with this
            // header.
            request.AddAuthorization($"FXSMOB {iRestConfiguration.AuthTokenKey}");

            bool wasSuccessful = false;

            for (int retryActualCount = 0; !wasSuccessful && retryActualCount < retryCount; retryActualCount++)
            {
                restResponse = await ExecuteRequestAsync(request);
                wasSuccessful = (!httpStatusCodesWorthRetrying.Contains(restResponse.StatusCode));
            }

            return restResponse;
        }

        private async Task<RestResponse> ExecuteRequestInternalAsync(RestRequest request)
        {            
            return await iRestClient.ExecuteAsync(request);
        }
    }
}

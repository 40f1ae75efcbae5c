/*
 * Executes the library's REST request DTOs through one injected RestSharp client and maps the
 * replies back to DTOs. Each overload takes the gate, points the client at the request's scheme,
 * host and port, and sets or clears the authenticator. It then converts the request and runs it
 * with no policy, a retry policy or a circuit breaker before releasing the gate. Mapping the
 * response runs after the release, so the lock covers only the work that touches the shared
 * client.
 */
using DravaLix.Practices.Common.Standard.Utility;
using DravaLix.Rest.Abstractions.Standard;
using DravaLix.Rest.Abstractions.Standard.Dtos;
using DravaLix.Rest.Abstractions.Standard.Dtos.Policies;
using DravaLix.Rest.Standard.Mappers.Contracts;
using DravaLix.Rest.Standard.Policies.Contracts;
using RestSharp.Authenticators;
using System;
using System.Threading;
using System.Threading.Tasks;
using IRestSharpClient = RestSharp.IRestClient;

namespace DravaLix.Rest.Standard
{
    /// <summary>
    /// Implementación de la interface IRestClient.
    /// Este aplica a la implementación de RestSharp, pero la respuesta se mapea a una Dto propia
    /// </summary>
    public class RestClient : IRestClient
    {
        /// <summary>
        /// The injected client is mutated on every call, so a call holds the gate from setting its
        /// base URL and authenticator until its response is back.
        /// </summary>
        private readonly IRestSharpClient iRestClient;
        /// <summary>
        /// With a single slot, the calls on this instance run one at a time; the gate is per
        /// instance, and the container gives each RestClient its own RestSharp client.
        /// </summary>
        private readonly SemaphoreSlim gate = new SemaphoreSlim(1, 1);
        private readonly IRestRequestMapper iRestRequestMapper;
        private readonly IRestResponseMapper iRestResponseMapper;
        private readonly IWithoutPolicyService iWithoutPolicyService;
        private readonly ICircuitBreakerService iCircuitBreakerService;
        private readonly IRetryService iRetryService;

        public RestClient(
            IRestSharpClient iRestClient,
            IRestRequestMapper iRestRequestMapper,
            IRestResponseMapper iRestResponseMapper,
            IWithoutPolicyService iWithoutPolicyService,
            ICircuitBreakerService iCircuitBreakerService,
            IRetryService iRetryService
            )
        {
            this.iRestClient = Guard.ArgumentNotNullAndReturn(iRestClient, nameof(iRestClient));
            this.iRestRequestMapper = Guard.ArgumentNotNullAndReturn(iRestRequestMapper, nameof(iRestRequestMapper));
            this.iRestResponseMapper = Guard.ArgumentNotNullAndReturn(iRestResponseMapper, nameof(iRestResponseMapper));
            this.iWithoutPolicyService = Guard.ArgumentNotNullAndReturn(iWithoutPolicyService, nameof(iWithoutPolicyService));
            this.iCircuitBreakerService = Guard.ArgumentNotNullAndReturn(iCircuitBreakerService, nameof(iCircuitBreakerService));
            this.iRetryService = Guard.ArgumentNotNullAndReturn(iRetryService, nameof(iRetryService));
        }


        /// <summary>
        /// request.Uri must be non-null, because SetBaseUrl dereferences it before the request is
        /// mapped.
        /// </summary>
        public async Task<RestResponse> ExecuteAsync(RestRequest request)
        {
            Guard.ArgumentNotNull(request, nameof(request));

            RestSharp.IRestResponse restResponse;
            // Waiting asynchronously keeps threads free while another call holds the gate; the
            // finally block releases it even when the mapper or the call throws.
            await gate.WaitAsync();
            try
            {
                SetBaseUrl(request.Uri);
                SetAuthenticator(request.Token);

                RestSharp.RestRequest restSharpRequest = iRestRequestMapper.Convert(request);

                restResponse = await iWithoutPolicyService.ExecuteAsync(iRestClient, restSharpRequest);
            }
            finally
            {
                gate.Release();
            }

            return iRestResponseMapper.Convert(restResponse);
        }

        /// <summary>
        /// The gate is held through every attempt, so other callers wait for the whole retry
        /// sequence. policy must be a non-null object, because PolicyService caches the retry
        /// policy keyed on it.
        /// </summary>
        public async Task<RestResponse> ExecuteAsync(RestRequest request, RetryConfig policy)
        {
            Guard.ArgumentNotNull(request, nameof(request));

            RestSharp.IRestResponse restResponse;
            await gate.WaitAsync();
            try
            {
                SetBaseUrl(request.Uri);
                SetAuthenticator(request.Token);

                RestSharp.RestRequest restSharpRequest = iRestRequestMapper.Convert(request);

                restResponse = await iRetryService.ExecuteAsync(iRestClient, restSharpRequest, policy);
            }
            finally
            {
                gate.Release();
            }

            return iRestResponseMapper.Convert(restResponse);
        }

        /// <summary>
        /// When the breaker is open, BrokenCircuitException propagates out of this call after the
        /// gate is released, and no response is mapped.
        /// </summary>
        public async Task<RestResponse> ExecuteAsync(RestRequest request, CircuitBreakerConfig policy)
        {
            Guard.ArgumentNotNull(request, nameof(request));

            RestSharp.IRestResponse restResponse;
            await gate.WaitAsync();
            try
            {
                SetBaseUrl(request.Uri);
                SetAuthenticator(request.Token);

                RestSharp.RestRequest restSharpRequest = iRestRequestMapper.Convert(request);

                restResponse = await iCircuitBreakerService.ExecuteAsync(iRestClient, restSharpRequest, policy);
            }
            finally
            {
                gate.Release();
            }

            return iRestResponseMapper.Convert(restResponse);
        }

        private void SetAuthenticator(OAuthToken token)
        {
            // A null token or a blank access token removes any authenticator set by an earlier
            // call, so its token is not sent with this request.
            if (token != null && !string.IsNullOrWhiteSpace(token.AccessToken))
            {
                // The RestSharp authenticator sends the access token in the Authorization header,
                // with the token type as its scheme.
                iRestClient.Authenticator = new OAuth2AuthorizationRequestHeaderAuthenticator(token.AccessToken, token.TokenType.ToString());
            }
            else
            {
                iRestClient.Authenticator = null;
            }
        }

        private void SetBaseUrl(Uri uri)
        {
            // GetLeftPart(Authority) keeps only the scheme, host and port: a Uri with port 8443, a
            // path and a query becomes just its scheme, host and 8443. The path reaches the
            // request through Resource or the mapped Uri.
            iRestClient.BaseUrl = new Uri(uri.GetLeftPart(UriPartial.Authority));
        }
    }
}

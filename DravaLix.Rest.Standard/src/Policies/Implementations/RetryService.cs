/*
 * Builds a retry policy that re-sends a RestSharp request when it throws or returns one of the
 * listed status codes, including 400. PolicyService caches the policy per RetryConfig instance.
 */
using DravaLix.Rest.Abstractions.Standard.Dtos.Policies;
using DravaLix.Rest.Standard.Policies.Contracts;
using Polly;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Net;

namespace DravaLix.Rest.Standard.Policies.Implementations
{
    public class RetryService : PolicyService<RetryConfig>, IRetryService
    {
        /// <summary>
        /// Listado de los estados http que merece la pena reintentar
        /// </summary>
        protected readonly List<HttpStatusCode> httpStatusCodesWorthRetrying;

        public RetryService() : base()
        {
            httpStatusCodesWorthRetrying = new List<HttpStatusCode>
            {
                HttpStatusCode.RequestTimeout, // 408
                HttpStatusCode.InternalServerError, // 500
                HttpStatusCode.BadGateway, // 502
                HttpStatusCode.ServiceUnavailable, // 503
                HttpStatusCode.GatewayTimeout, // 504
                HttpStatusCode.BadRequest // 400
            };


        }


        /// <summary>
        /// Retry(n) allows n retries after the first attempt: with Retries = 3, a request that gets
        /// 503 every time is sent four times and the fourth response is returned; a final exception
        /// is rethrown.
        /// </summary>
        public override Policy<IRestResponse> GetPolicy(RetryConfig config)
        {
            return Policy
                .Handle<Exception>()       // On network errors, 5XX DOES NOT cause an exception by default.
                .OrResult<IRestResponse>(r => httpStatusCodesWorthRetrying.Contains(r.StatusCode))
                .Retry(config.Retries);
        }


    }
}

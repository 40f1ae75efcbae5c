/*
 * Builds a circuit-breaker policy for RestSharp responses that counts thrown exceptions, and
 * responses with the listed status codes, as failures. PolicyService caches one policy per
 * settings instance, compared by reference, so calls that share a CircuitBreakerConfig object
 * share one breaker.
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
    public class CircuitBreakerService : PolicyService<CircuitBreakerConfig>, ICircuitBreakerService
    {

        /// <summary>
        /// Listado de los estados http que merece la pena reintentar
        /// </summary>
        protected readonly List<HttpStatusCode> httpStatusCodesWorthRetrying;

        public CircuitBreakerService() : base()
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
        /// After HandledEventsAllowedBeforeBreaking consecutive failures the circuit opens for
        /// DurationOfBreak, and calls throw BrokenCircuitException without reaching the client;
        /// with a value of 2, two 503 responses in a row make the third call throw.
        /// </summary>
        public override Policy<IRestResponse> GetPolicy(CircuitBreakerConfig config)
        {
            return Policy
                .Handle<Exception>()       // On network errors, 5XX DOES NOT cause an exception by default.
                .OrResult<IRestResponse>(r => httpStatusCodesWorthRetrying.Contains(r.StatusCode))
                .CircuitBreaker(config.HandledEventsAllowedBeforeBreaking, config.DurationOfBreak);
        }
    }
}

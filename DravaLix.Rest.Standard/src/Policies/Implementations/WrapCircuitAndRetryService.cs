/*
 * Combines a retry policy and a circuit-breaker policy, built by the injected services from the
 * two halves of one config, into a single wrapped policy that PolicyService caches per config
 * instance.
 */
using DravaLix.Practices.Common.Standard.Utility;
using DravaLix.Rest.Abstractions.Standard.Dtos.Policies;
using DravaLix.Rest.Standard.Policies.Contracts;
using Polly;
using RestSharp;

namespace DravaLix.Rest.Standard.Policies.Implementations
{
    public class WrapCircuitAndRetryService : PolicyService<WrapCircuitAndRetryConfig>, IWrapCircuitAndRetryService
    {
        protected readonly ICircuitBreakerService iCircuitBreaker;
        protected readonly IRetryService iRetryService;

        public WrapCircuitAndRetryService(ICircuitBreakerService iCircuitBreaker, IRetryService iRetryService) : base()
        {
            this.iCircuitBreaker = Guard.ArgumentNotNullAndReturn(iCircuitBreaker, nameof(iCircuitBreaker));
            this.iRetryService = Guard.ArgumentNotNullAndReturn(iRetryService, nameof(iRetryService));
        }


        public override Policy<IRestResponse> GetPolicy(WrapCircuitAndRetryConfig config)
        {
            // GetPolicy is called directly, not through the services' caches, so this wrap gets
            // its own breaker rather than the one CircuitBreakerService keeps for the same
            // CircuitBreakerConfig. An open breaker's BrokenCircuitException is an Exception, so
            // the retry policy retries it too.
            Policy<IRestResponse> retryPolicy = iRetryService.GetPolicy(config.RetryConfig);

            Policy<IRestResponse> circuitBreakerPolicy = iCircuitBreaker.GetPolicy(config.CircuitBreakerConfig);

            // Policy.Wrap makes its first argument the outer policy: the retry policy wraps the
            // circuit breaker, so every attempt passes through the breaker.
            return Policy.Wrap(retryPolicy, circuitBreakerPolicy);
        }
    }
}

/*
 * Groups a circuit-breaker config and a retry config in one object; either reference may be null.
 */
namespace DravaLix.Rest.Abstractions.Standard.Dtos.Policies
{
    public class WrapCircuitAndRetryConfig
    {
        public CircuitBreakerConfig CircuitBreakerConfig { get; set; }
        public RetryConfig RetryConfig { get; set; }
    }
}

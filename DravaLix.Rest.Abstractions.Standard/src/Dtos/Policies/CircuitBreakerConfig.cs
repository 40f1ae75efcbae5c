/*
 * Carries circuit-breaker settings: how many handled events are allowed before breaking, and how
 * long the break lasts.
 */
using System;

namespace DravaLix.Rest.Abstractions.Standard.Dtos.Policies
{
    public class CircuitBreakerConfig
    {
        public int HandledEventsAllowedBeforeBreaking { get; set; }
        public TimeSpan DurationOfBreak { get; set; }
    }
}

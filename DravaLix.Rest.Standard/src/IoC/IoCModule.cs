/*
 * Registers the REST client and its collaborators with the container. RestClient and the RestSharp
 * client are transient, while the policy services are singletons. Policies cached per settings
 * object, including each breaker's open or closed state, are therefore shared by all RestClient
 * instances.
 */
using DravaLix.DependencyInjection.Abstractions.Standard;
using DravaLix.Rest.Abstractions.Standard;
using DravaLix.Rest.Standard.Mappers.Contracts;
using DravaLix.Rest.Standard.Mappers.Implementations;
using DravaLix.Rest.Standard.Policies.Contracts;
using DravaLix.Rest.Standard.Policies.Implementations;
using IRestSharpClient = RestSharp.IRestClient;

namespace DravaLix.Rest.Standard.IoC
{
    public  class IoCModule : IModule
    {
        public void Register(IServiceCollection services)
        {
            services.AddTransient<IRestClient, RestClient>();
            services.AddSingleton<ICircuitBreakerService, CircuitBreakerService>();
            services.AddSingleton<IRetryService, RetryService>();
            services.AddSingleton<IWithoutPolicyService, WithoutPolicyService>();
            services.AddSingleton<IWrapCircuitAndRetryService, WrapCircuitAndRetryService>();
            services.AddSingleton<IRestResponseMapper, RestResponseMapper>();
            services.AddSingleton<IRestRequestMapper, RestRequestMapper>();
            // The alias resolves to RestSharp's own client, the one each RestClient changes while
            // holding its gate.
            services.AddTransient<IRestSharpClient, global::RestSharp.RestClient>();
        }
    }
}

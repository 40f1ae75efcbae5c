using DravaLix.Rest.Standard.Policies.Contracts;
using Polly;
using RestSharp;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace DravaLix.Rest.Standard.Policies.Implementations
{
    /// <summary>
    /// Policy service abstraction
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class PolicyService<T> : IPolicyService<T> where T : class
    {
        /// <summary>
        /// The policy built for each settings object, so a circuit breaker keeps counting
        /// failures across the calls made with the same settings.
        /// </summary>
        private readonly ConditionalWeakTable<T, Policy<IRestResponse>> policies = new ConditionalWeakTable<T, Policy<IRestResponse>>();

        /// <summary>
        /// Obtiene la politica de reintentos
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public abstract Policy<IRestResponse> GetPolicy(T config);

        /// <summary>
        /// Ejecuta la petición de forma síncrona
        /// </summary>
        /// <param name="client"></param>
        /// <param name="request"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public IRestResponse Execute(IRestClient client, IRestRequest request, T config)
        {

            // The policy is built once for the given settings and reused by later calls.
            Policy<IRestResponse> policy = policies.GetValue(config, GetPolicy);

            return policy.Execute(() =>
             {

                 // This delegate runs once per attempt, so the same request object is sent again
                 // on each retry.
                 return client.Execute(request);
             });
        }

        /// <summary>
        /// Ejecuta la petición de forma asíncrona
        /// </summary>
        /// <param name="client"></param>
        /// <param name="request"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public async Task<IRestResponse> ExecuteAsync(IRestClient client, IRestRequest request, T config)
        {
            // The policies are built with the synchronous builders, which the policy library
            // refuses to run asynchronously, so the synchronous execution runs on a pool thread;
            // both overloads share one policy, and so one breaker.
            return await Task.Run(() => Execute(client, request, config));
        }
    }
}

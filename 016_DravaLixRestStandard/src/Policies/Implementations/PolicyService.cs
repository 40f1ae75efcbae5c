using DravaLix.Rest.Standard.Policies.Contracts;
using Polly;
using RestSharp;
using System.Threading.Tasks;

namespace DravaLix.Rest.Standard.Policies.Implementations
{
    /// <summary>
    /// Policy service abstraction
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class PolicyService<T> : IPolicyService<T>
    {

        /// <summary>
        /// Obtiene la politica de reintentos
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public abstract Polly.Policy<IRestResponse> GetPolicy(T config);

        /// <summary>
        /// Ejecuta la petición de forma síncrona
        /// </summary>
        /// <param name="client"></param>
        /// <param name="request"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public IRestResponse Execute(IRestClient client, IRestRequest request, T config)
        {

            // The policy is built from the given settings on every call.
            Policy<IRestResponse> policy = GetPolicy(config);

            IRestResponse result = policy.Execute(() =>
             {

                 // This delegate runs once per attempt, so the same request object is sent again
                 // on each retry.
                 IRestResponse response = client.Execute(request);

                 return response;
             });

            return result;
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
            // The policy is built from the given settings on every call.
            Policy<IRestResponse> policy = GetPolicy(config);

            Task<IRestResponse> result = policy.ExecuteAsync(() =>
            {

                // The request task is created inside the delegate so each attempt starts a new
                // call instead of awaiting one finished task.
                return client.ExecuteTaskAsync(request);

            });

            return await result;
        }
    }
}

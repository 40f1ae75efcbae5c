using DravaLix.Rest.Abstractions.Standard.Dtos.Policies;
using RestSharp;
using System.Threading.Tasks;


namespace DravaLix.Rest.Standard.Policies.Contracts
{
    /// <summary>
    /// Executor that combines the retry and circuit-breaker policies into one.
    /// </summary>
    public interface IWrapCircuitAndRetryService : IPolicyService<WrapCircuitAndRetryConfig>
    {
        /// <summary>
        /// Ejecuta la petición de forma síncrona
        /// </summary>
        /// <param name="client"></param>
        /// <param name="request"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        IRestResponse Execute(IRestClient client, IRestRequest request, WrapCircuitAndRetryConfig config);

        /// <summary>
        /// Ejecuta la petición de forma asíncrona
        /// </summary>
        /// <param name="client"></param>
        /// <param name="request"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        Task<IRestResponse> ExecuteAsync(IRestClient client, IRestRequest request, WrapCircuitAndRetryConfig config);
    }
}

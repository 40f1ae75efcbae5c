using DravaLix.Rest.Abstractions.Standard.Dtos.Policies;
using RestSharp;
using System.Threading.Tasks;

namespace DravaLix.Rest.Standard.Policies.Contracts
{
    /// <summary>
    /// Retry executor; its policy comes from GetPolicy with the given settings.
    /// </summary>
    public interface IRetryService : IPolicyService<RetryConfig>
    {
        /// <summary>
        /// Ejecuta la petición de forma síncrona
        /// </summary>
        /// <param name="client"></param>
        /// <param name="request"></param>
        /// <param name="retryConfiguration"></param>
        /// <returns></returns>
        IRestResponse Execute(IRestClient client, IRestRequest request, RetryConfig retryConfiguration);

        /// <summary>
        /// Ejecuta la petición de forma asíncrona
        /// </summary>
        /// <param name="client"></param>
        /// <param name="request"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        Task<IRestResponse> ExecuteAsync(IRestClient client, IRestRequest request, RetryConfig config);
    }
}

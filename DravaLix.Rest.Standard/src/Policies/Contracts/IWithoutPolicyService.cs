/*
 * Declares synchronous and asynchronous execution of a RestSharp request with no retry or
 * circuit-breaker policy around it.
 */
using RestSharp;
using System.Threading.Tasks;

namespace DravaLix.Rest.Standard.Policies.Contracts
{
    /// <summary>
    /// Implementación del servicio sin políticas
    /// </summary>
    public interface IWithoutPolicyService
    {
        IRestResponse Execute(IRestClient client, IRestRequest request);

        Task<IRestResponse> ExecuteAsync(IRestClient client, IRestRequest request);
    }
}

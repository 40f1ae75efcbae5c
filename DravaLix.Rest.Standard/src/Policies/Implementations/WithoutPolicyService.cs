/*
 * Sends a RestSharp request straight through the client with no policy; unlike PolicyService, the
 * async path uses RestSharp's own task-based call rather than running the synchronous one on a
 * pool thread.
 */
using DravaLix.Rest.Standard.Policies.Contracts;
using RestSharp;
using System.Threading.Tasks;

namespace DravaLix.Rest.Standard.Policies.Implementations
{
    /// <summary>
    /// Implementación del servicio sin políticas
    /// </summary>
    public class WithoutPolicyService : IWithoutPolicyService
    {
        public IRestResponse Execute(IRestClient client, IRestRequest request)
        {
            return client.Execute(request);
        }

        public async Task<IRestResponse> ExecuteAsync(IRestClient client, IRestRequest request)
        {
            return await client.ExecuteTaskAsync(request);
        }
    }
}

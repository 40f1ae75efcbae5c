using Polly;
using RestSharp;

namespace DravaLix.Rest.Standard.Policies.Contracts
{
    /// <summary>
    /// Policy service abstraction
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IPolicyService<T>
    {

        /// <summary>
        /// Obtiene la politica de reintentos
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        Policy<IRestResponse> GetPolicy(T config);

    }
}

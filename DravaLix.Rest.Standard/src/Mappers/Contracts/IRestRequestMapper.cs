using RestSharp;

namespace DravaLix.Rest.Standard.Mappers.Contracts
{
    /// <summary>
    /// Interface que define el mapper de request entre IRestClientRequest y RestRequest
    /// </summary>
    public interface IRestRequestMapper
    {
        /// <summary>
        /// Returns null for a null source.
        /// </summary>
        RestRequest Convert(Abstractions.Standard.Dtos.RestRequest source);
    }
}

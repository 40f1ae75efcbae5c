using RestSharp;
using RestResponse = DravaLix.Rest.Abstractions.Standard.Dtos.RestResponse;

namespace DravaLix.Rest.Standard.Mappers.Contracts
{
    /// <summary>
    /// Interface que define el mapper de respuesta entre IRestResponse y RestResponse
    /// </summary>
    public interface IRestResponseMapper
    {
        /// <summary>
        /// Convierte el IRestResponse de entrada en un objeto RestResponse
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        RestResponse Convert(IRestResponse source);
    }
}

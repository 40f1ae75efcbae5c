/*
 * Copies a RestSharp response into the library's response DTO, translating the status enum by name
 * and keeping only HTTP-header parameters as headers; a null response yields null.
 */
using DravaLix.Rest.Standard.Mappers.Contracts;
using RestSharp;
using System;
using System.Linq;
using ResponseStatus = DravaLix.Rest.Abstractions.Standard.Dtos.ResponseStatus;
using RestResponse = DravaLix.Rest.Abstractions.Standard.Dtos.RestResponse;

namespace DravaLix.Rest.Standard.Mappers.Implementations
{
    public class RestResponseMapper : IRestResponseMapper
    {
        public RestResponse Convert(IRestResponse source)
        {
            RestResponse target = null;

            if (source != null)
            {
                // Status is parsed by name, ignoring case, and throws when no name matches;
                // ToDictionary throws ArgumentException when two headers share a name, and a null
                // header list stays null.
                target = new RestResponse
                {
                    Content = source.Content,
                    ErrorMessage = source.ErrorMessage,
                    ErrorException = source.ErrorException,
                    StatusCode = source.StatusCode,
                    Status = (ResponseStatus)Enum.Parse(typeof(ResponseStatus), source.ResponseStatus.ToString(), true),
                    Headers = source.Headers?.Where(x => x.Type == ParameterType.HttpHeader).ToDictionary(x => x.Name, y => y.Value)
                };
            }

            return target;
        }
    }
}

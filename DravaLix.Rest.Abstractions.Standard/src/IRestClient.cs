/*
 * Contract for running a RestRequest asynchronously, either plainly or under a retry or
 * circuit-breaker policy; each overload yields a RestResponse.
 */
using System.Threading.Tasks;
using DravaLix.Rest.Abstractions.Standard.Dtos;
using DravaLix.Rest.Abstractions.Standard.Dtos.Policies;

namespace DravaLix.Rest.Abstractions.Standard
{
    public interface IRestClient
    {
        Task<RestResponse> ExecuteAsync(RestRequest request);
        Task<RestResponse> ExecuteAsync(RestRequest request, RetryConfig policy);
        Task<RestResponse> ExecuteAsync(RestRequest request, CircuitBreakerConfig policy);
    }
}

/*
 * Contract for evaluating a reported network status and reacting to it asynchronously.
 */
namespace DravaLix.Mobile.Presentation.Background.Contracts.NetworkIssues.Services
{
    using DravaLix.Mobile.Domain.DTOs;
    using System.Threading.Tasks;

    public interface INetworkIssueService
    {
        Task CheckNetworkStatus(NetworkStatusDto networkStatusDto);
    }
}

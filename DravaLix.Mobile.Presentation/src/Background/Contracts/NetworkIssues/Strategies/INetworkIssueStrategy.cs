/*
 * Network-issue handler contract: IsMatch selects the handler, and ExecuteAsync handles the status
 * and returns a boolean outcome.
 */
namespace DravaLix.Mobile.Presentation.Background.Contracts.NetworkIssues.Strategies
{
    using DravaLix.Mobile.Domain.DTOs;
    using System.Threading.Tasks;

    public interface INetworkIssueStrategy
    {
        bool IsMatch(NetworkStatusDto networkStatusDto);

        Task<bool> ExecuteAsync(NetworkStatusDto networkStatusDto);
    }
}

/*
 * Routes a reported network status to the first handler whose IsMatch accepts it. The status's
 * retry callback runs only when that handler's ExecuteAsync returns true. A single boolean flag
 * keeps checks from overlapping: while one check is still awaiting its handler, any further status
 * is ignored rather than queued. A status that no handler matches causes nothing to happen.
 */
using System;
namespace DravaLix.Mobile.Presentation.Background.Implementations.NetworkIssues.Services
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using DravaLix.Mobile.Presentation.Background.Contracts.NetworkIssues.Services;
    using DravaLix.Mobile.Presentation.Background.Contracts.NetworkIssues.Strategies;
    using DravaLix.Mobile.Domain.DTOs;
    using DravaLix.Practices.Common.Standard.Utility;

    public class NetworkIssueService : INetworkIssueService
    {
        private readonly IEnumerable<INetworkIssueStrategy> strategies;
        /// <summary>
        /// True while a check is in progress, from before the handler lookup until the handler and
        /// the callback have finished.
        /// </summary>
        private bool alertIsActive;

        public NetworkIssueService(IEnumerable<INetworkIssueStrategy> strategies)
        {
            this.strategies = Guard.ArgumentNotNullAndReturn(strategies, nameof(strategies));
            alertIsActive = false;
        }

        public async Task CheckNetworkStatus(NetworkStatusDto networkStatusDto)
        {
            if (alertIsActive) return;

            alertIsActive = true;

            try
            {
                // Enumeration order decides priority, so only the first matching handler runs even
                // when later ones also match.
                var strategy = strategies.FirstOrDefault(x => x.IsMatch(networkStatusDto));

                if (strategy != null)
                {
                    if (await strategy.ExecuteAsync(networkStatusDto))
                    {
                        await InvokeCallback(networkStatusDto);
                    }
                }
            }
            finally
            {
                // Reset even when a strategy or callback throws, so later statuses are handled.
                alertIsActive = false;
            }
        }

        private async Task InvokeCallback(NetworkStatusDto networkStatusDto)
        {
            // The callback runs whatever its target, so a static method is retried too.
            if (networkStatusDto != null && networkStatusDto.RetryCallback != null)
                networkStatusDto.RetryCallback.Invoke();
        }
    }
}

/*
 * Handles network failures that can be retried. It accepts only a non-null status that carries a
 * retry callback. For such a status it shows a localized unknown-network-error alert with Retry
 * and Cancel buttons. The alert's boolean answer becomes the handler's result, which the network
 * issue service uses to decide whether to run the callback.
 */
using System;
namespace DravaLix.Mobile.Presentation.Background.Implementations.NetworkIssues.Strategies
{
    using System.Threading.Tasks;
    using DravaLix.Mobile.Presentation.Background.Contracts.NetworkIssues.Strategies;
    using DravaLix.Mobile.Domain.DTOs;
    using DravaLix.Mobile.Framework.Services.Contracts;
    using DravaLix.Mobile.ViewModels.Services.Contracts;
    using DravaLix.Practices.Common.Standard.Utility;
    using Localization = DravaLix.Mobile.Presentation.Resources.Localization.AppResources;

    public class NetworkUnknownWithRetryStrategy : INetworkIssueStrategy
    {
        private readonly IAlertService iAlertService;
        private readonly IConnectivityManager iConnectivityManager;

        public NetworkUnknownWithRetryStrategy(
            IAlertService iAlertService,
            IConnectivityManager iConnectivityManager)
        {
            this.iAlertService = Guard.ArgumentNotNullAndReturn(iAlertService, nameof(iAlertService));
            this.iConnectivityManager = Guard.ArgumentNotNullAndReturn(iConnectivityManager, nameof(iConnectivityManager));
        }

        public bool IsMatch(NetworkStatusDto networkStatusDto)
        {
            // A status without a retry callback is passed over, so it falls through to other
            // handlers or to none.
            return networkStatusDto != null && networkStatusDto.RetryCallback != null;
        }

        public async Task<bool> ExecuteAsync(NetworkStatusDto networkStatusDto)
        {
            return await iAlertService.ShowAsync(
                Localization.UnknownNetworkError,
                Localization.UnknownNetworkErrorDescription,
                Localization.Retry,
                Localization.Cancel
            );
        }
    }
}

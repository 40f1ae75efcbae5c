/*
 * Network issue strategy for a failure that carries a retry callback, such as the one
 * TeletraderPushBackgroundTask sends after a push connection fails; it shows a localized
 * unknown-error alert.
 */
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.Presentation.Background.Contracts.NetworkIssues.Strategies;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Mobile.ViewModels.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;
using System.Threading.Tasks;

namespace DravaLix.Mobile.Presentation.Background.Implementations.NetworkIssues.Strategies
{
    public class NetworkUnknownStrategy : INetworkIssueStrategy
    {
        private readonly IAlertService iAlertService;
        private readonly IConnectivityManager iConnectivityManager;

        public NetworkUnknownStrategy(IAlertService iAlertService,
                                      IConnectivityManager iConnectivityManager)
        {
            this.iAlertService = Guard.ArgumentNotNullAndReturn(iAlertService, nameof(iAlertService));
            this.iConnectivityManager = Guard.ArgumentNotNullAndReturn(iConnectivityManager, nameof(iConnectivityManager));
        }

        /// <summary>
        /// A null DTO, or one whose RetryCallback is null, does not match, and connectivity state
        /// is not checked here at all.
        /// </summary>
        public bool IsMatch(NetworkStatusDto networkStatusDto)
        {
            return networkStatusDto != null && networkStatusDto.RetryCallback != null;
        }

        /// <summary>
        /// RetryCallback is not invoked here, and the method always returns false whatever the user
        /// does with the alert.
        /// </summary>
        public async Task<bool> ExecuteAsync(NetworkStatusDto networkStatusDto)
        {
            await iAlertService.ShowAsync(AppResources.UnknownNetworkError,
                                          AppResources.UnknownNetworkErrorDescription,
                                          null);

            return false;
        }
    }
}

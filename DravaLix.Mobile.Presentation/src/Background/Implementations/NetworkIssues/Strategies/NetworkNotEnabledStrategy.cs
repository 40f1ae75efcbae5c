/*
 * Network issue strategy for networking that is switched off: it matches when the connectivity
 * manager's Enabled flag is false, whatever the DTO holds, and shows a localized alert.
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
    public class NetworkNotEnabledStrategy : INetworkIssueStrategy
    {
        private readonly IAlertService iAlertService;
        private readonly IConnectivityManager iConnectivityManager;

        public NetworkNotEnabledStrategy(IAlertService iAlertService,
                                         IConnectivityManager iConnectivityManager)
        {
            this.iAlertService = Guard.ArgumentNotNullAndReturn(iAlertService, nameof(iAlertService));
            this.iConnectivityManager = Guard.ArgumentNotNullAndReturn(iConnectivityManager, nameof(iConnectivityManager));
        }

        public bool IsMatch(NetworkStatusDto networkStatusDto)
        {
            return iConnectivityManager.Enabled == false;
        }

        /// <summary>
        /// The third ShowAsync argument is null instead of a second button label, and the alert's
        /// result is discarded. Once the alert task completes the method always returns false, so a
        /// caller never gets a retry signal from this strategy.
        /// </summary>
        public async Task<bool> ExecuteAsync(NetworkStatusDto networkStatusDto)
        {
            await iAlertService.ShowAsync(AppResources.InternetNotEnabled,
                                          AppResources.InternetNotEnabledDescription,
                                          null);

            return false;
        }
    }
}

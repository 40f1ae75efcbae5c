/*
 * Network issue strategy for a device that reports no connection: it matches only on the
 * connectivity manager's IsConnected flag and ignores the DTO, then shows a localized alert with
 * Retry and Cancel labels.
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
    public class NetworkNotAvailableStrategy : INetworkIssueStrategy
    {
        private readonly IAlertService iAlertService;
        private readonly IConnectivityManager iConnectivityManager;

        public NetworkNotAvailableStrategy(IAlertService iAlertService, 
                                           IConnectivityManager iConnectivityManager)
        {
            this.iAlertService = Guard.ArgumentNotNullAndReturn(iAlertService, nameof(iAlertService));
            this.iConnectivityManager = Guard.ArgumentNotNullAndReturn(iConnectivityManager, nameof(iConnectivityManager));
        }

        /// <summary>
        /// The DTO is never read, so a null networkStatusDto still matches whenever IsConnected is
        /// false.
        /// </summary>
        public bool IsMatch(NetworkStatusDto networkStatusDto)
        {
            return iConnectivityManager.IsConnected == false;
        }

        /// <summary>
        /// The not-enabled and unknown strategies always return false, but this one returns
        /// whatever bool ShowAsync yields for the two-button alert, and the caller decides what
        /// that result triggers.
        /// </summary>
        public async Task<bool> ExecuteAsync(NetworkStatusDto networkStatusDto)
        {
            return await iAlertService.ShowAsync(AppResources.InternetNotAvailable, 
                                                 AppResources.InternetNotAvailableDescription,
                                                 AppResources.Retry,
                                                 AppResources.Cancel);
        }
    }
}

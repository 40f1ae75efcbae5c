/*
 * Broadcasts a network status check through the messaging service, carrying an optional retry
 * callback for whichever subscriber handles it.
 */
using System;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Mobile.Framework.Events;
using DravaLix.Mobile.Framework.Network.Contracts;
using DravaLix.Mobile.ViewModels.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ViewModels.Services.Implementations
{
    public class NetworkIssueUIService : INetworkIssueUIService, INetworkIssueSender
    {
        #region Dependency Injection properties
        private readonly IMessaging iMessaging;
        #endregion

        public NetworkIssueUIService(IMessaging iMessaging)
        {
            this.iMessaging = Guard.ArgumentNotNullAndReturn(iMessaging, nameof(iMessaging));
        }

        public void CheckNetworkStatus(Action retryCallback = null)
        {
            NetworkStatusDto networkStatusDto = new NetworkStatusDto { RetryCallback = retryCallback };
            // The service passes itself as the sender, which is why it also implements
            // INetworkIssueSender. Listeners for that sender type under the "CheckNetworkStatus"
            // key receive the DTO, whose RetryCallback may be null.
            iMessaging.Send<INetworkIssueSender, NetworkStatusDto>(this, "CheckNetworkStatus", networkStatusDto);
        }
    }
}

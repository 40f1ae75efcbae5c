/*
 * Bridges network-status messages to the network issue service. Start subscribes to the
 * "CheckNetworkStatus" message from INetworkIssueSender senders, and each NetworkStatusDto that
 * arrives is passed unchanged to CheckNetworkStatus. Start must run before any such message is
 * sent, because nothing is subscribed until then; StartAsync does no work.
 */
using DravaLix.Mobile.Framework.Events;
using DravaLix.Mobile.Framework.Network.Contracts;
using DravaLix.Mobile.Presentation.Background.Contracts.NetworkIssues;
using DravaLix.Mobile.Presentation.Background.Contracts.NetworkIssues.Services;
using DravaLix.Practices.Common.Standard.Utility;
using System.Threading.Tasks;

namespace DravaLix.Mobile.Presentation.Background.Implementations.NetworkIssues
{
    public class NetworkIssuesBackgroundTask : INetworkIssuesBackgroundTask
    {
        private readonly IMessaging iMessaging;
        private readonly INetworkIssueService iNetworkIssueService;

        public NetworkIssuesBackgroundTask(IMessaging iMessaging,
                                           INetworkIssueService iNetworkIssueService)
        {
            this.iMessaging = Guard.ArgumentNotNullAndReturn(iMessaging, nameof(iMessaging));
            this.iNetworkIssueService = Guard.ArgumentNotNullAndReturn(iNetworkIssueService, nameof(iNetworkIssueService));
        }

        public void Start()
        {
            SubscribeToMessaging();
        }
        public Task StartAsync()
        {
            return Task.CompletedTask;
        }

        private void SubscribeToMessaging()
        {
            // Both the message name and the INetworkIssueSender sender type must match what
            // senders use, as TeletraderPushBackgroundTask does after a failed push connection; if
            // either differs, the DTO never arrives here.
            iMessaging.Subscribe<INetworkIssueSender, Domain.DTOs.NetworkStatusDto>(
                this, 
                "CheckNetworkStatus",
                (sender, networkStatusDto) =>
                {
                    iNetworkIssueService.CheckNetworkStatus(networkStatusDto);
                }
            );
        }
    }
}

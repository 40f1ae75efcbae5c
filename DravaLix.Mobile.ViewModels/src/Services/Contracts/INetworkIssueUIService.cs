/*
 * Checks network status, with an optional callback for retrying.
 */
using System;
namespace DravaLix.Mobile.ViewModels.Services.Contracts
{
    public interface INetworkIssueUIService
    {
        void CheckNetworkStatus(Action retryCallback = null);
    }
}

/*
 * Read-only REST and push settings: the gateway base URL, auth token key, provider id, the post
 * and calendar proxy and push-event values, and a retry limit.
 */
using System;
namespace DravaLix.Mobile.ServiceLibrary.Configuration.Contracts
{
    public interface IRestConfiguration
    {
        string MobileGatewayBaseUrl { get; }
        string AuthTokenKey { get; }
        Guid TeletraderProviderId { get; }

        string PushServerUrl { get; }

        string PostProxy { get; }
        string PostPushEvent { get; }
        string CalendarProxy { get; }
        string CalendarPushEvent { get; }

        int MaxRestRetry { get; }
    }
}

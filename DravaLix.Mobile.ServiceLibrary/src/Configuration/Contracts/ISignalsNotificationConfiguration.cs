/*
 * Read-only contract exposing a single push notification subscription setting.
 */
namespace DravaLix.Mobile.ServiceLibrary.Configuration.Contracts
{
    public interface ISignalsNotificationConfiguration
    {
        string PushNotificationSubscription { get; }
    }
}

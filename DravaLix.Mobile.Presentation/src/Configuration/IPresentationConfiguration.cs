/*
 * Supplies the push handshake options as JSON and the push base URL.
 */
namespace DravaLix.Mobile.Presentation.Configuration
{
    public interface IPresentationConfiguration
    {
        string TeletraderPushHandshakeOptionsJson { get; }

        string TeletraderPushBaseUrl { get; }
    }
}

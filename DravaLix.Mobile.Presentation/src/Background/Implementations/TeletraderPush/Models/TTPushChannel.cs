/*
 * Channel paths used by the push manager and strategies. Subscribe is a base path, and "/" plus an
 * asset code is appended to it.
 */
namespace DravaLix.Mobile.Presentation.Background.Implementations.TeletraderPush.Models
{
    public static class TTPushChannel
    {
        public static string Handshake = "/handshake";
        public static string MetaConnect = "/meta/connect";
        public static string MetaDisconnect = "/meta/disconnect";
        public static string MetaSubscribe = "/meta/subscribe";
        public static string Subscribe = "/teletrader/symbols";
    }
}

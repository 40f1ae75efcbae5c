/*
 * String keys for messages. Each value repeats its constant's name, and sender and subscriber must
 * use the same string.
 */
namespace DravaLix.Mobile.Constants
{
    public static class Messages
    {
        public const string TTPushData = "TTPushData";
        public const string SubscribeToPush = "SubscribeToPush";
        public const string UnsubscribeFromPush = "UnsubscribeFromPush";
        public const string ChartCandlesLoaded = "ChartCandlesLoaded";
        public const string ChartTickReceived = "ChartTickReceived";
    }
}

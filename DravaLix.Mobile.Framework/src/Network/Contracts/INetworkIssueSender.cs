namespace DravaLix.Mobile.Framework.Network.Contracts
{
    /// <summary>
    /// Sender of the "CheckNetworkStatus" message.
    /// </summary>
    public interface INetworkIssueSender
    {
    }
}

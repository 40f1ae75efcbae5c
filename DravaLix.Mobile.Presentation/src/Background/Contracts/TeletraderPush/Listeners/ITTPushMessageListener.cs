using CometD.NetCore.Bayeux.Client;

namespace DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush.Listeners
{
    /// <summary>
    /// Receives every message of the push channels it is added to.
    /// </summary>
    public interface ITTPushMessageListener : IMessageListener
    {
    }
}

/*
 * Handler for CometD messages: IsMatch selects it by channel id, and Execute processes a message
 * received on that channel.
 */
using CometD.NetCore.Bayeux;
using CometD.NetCore.Bayeux.Client;

namespace DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush.Strategies
{
    public interface ITTPushMessageStrategy
    {
        bool IsMatch(string channelId);

        void Execute(IClientSessionChannel channel, IMessage message);
    }
}

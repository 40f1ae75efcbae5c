/*
 * Strategy that claims messages on the CometD disconnect meta channel, matched by an exact,
 * case-sensitive comparison of the channel id.
 */
using CometD.NetCore.Bayeux;
using CometD.NetCore.Bayeux.Client;
using DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush.Strategies;
using DravaLix.Mobile.Presentation.Background.Implementations.TeletraderPush.Models;

namespace DravaLix.Mobile.Presentation.Background.Implementations.TeletraderPush.Strategies
{
    public class TTPushMessageMetaDisconnectStrategy : ITTPushMessageStrategy
    {
        public bool IsMatch(string channelId)
        {
            return channelId == TTPushChannel.MetaDisconnect;
        }

        /// <summary>
        /// The listener stops at the first match, so a message routed here reaches no other
        /// strategy.
        /// </summary>
        public void Execute(IClientSessionChannel channel, IMessage message)
        {

        }
    }
}

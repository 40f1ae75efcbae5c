/*
 * A single CometD listener serves every push channel and routes each message to the first injected
 * strategy whose IsMatch accepts the channel id.
 */
using CometD.NetCore.Bayeux;
using CometD.NetCore.Bayeux.Client;
using DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush.Listeners;
using DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush.Strategies;
using DravaLix.Practices.Common.Standard.Utility;
using System.Collections.Generic;
using System.Linq;

namespace DravaLix.Mobile.Presentation.Background.Implementations.TeletraderPush.Listeners
{
	public class TTPushMessageListener : ITTPushMessageListener
	{
		private readonly IEnumerable<ITTPushMessageStrategy> messageHandlingStrategies;
		public TTPushMessageListener(IEnumerable<ITTPushMessageStrategy> messageHandlingStrategies)
		{
			this.messageHandlingStrategies = Guard.ArgumentNotNullAndReturn(messageHandlingStrategies, nameof(messageHandlingStrategies));
		}

		public void OnMessage(IClientSessionChannel channel, IMessage message)
		{
			// The order of the injected strategies decides which one handles a channel that
			// several match. A message on a channel that no strategy matches is ignored without an
			// error.
			var strategy = messageHandlingStrategies.FirstOrDefault(x => x.IsMatch(channel.Id));

			if (strategy != null)
			{
				strategy.Execute(channel, message);
			}
		}
	}
}

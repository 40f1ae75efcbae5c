/*
 * Manages one CometD long-polling connection to the push server. ConnectAsync first tears down any
 * existing client and creates fresh channel lists. It then builds a new BayeuxClient, attaches the
 * shared listener to the connect, disconnect and subscribe meta channels, fetches a push token and
 * sends a handshake built from a configured JSON template. Last, it subscribes one channel per
 * asset. Disconnect unsubscribes those asset channels and disconnects and drops the client, so the
 * next ConnectAsync starts from nothing.
 */
using CometD.NetCore.Bayeux.Client;
using CometD.NetCore.Client;
using CometD.NetCore.Client.Transport;
using DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush.Listeners;
using DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush.Manager;
using DravaLix.Mobile.Presentation.Background.Implementations.TeletraderPush.Models;
using DravaLix.Mobile.Presentation.Configuration;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.ViewModels.Enums;
using DravaLix.Practices.Common.Standard.Utility;
using DravaLix.Serialization.Abstractions.Standard;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.Entities;

namespace DravaLix.Mobile.Presentation.Background.Implementations.TeletraderPush.Manager
{
	public class TTPushManager : ITTPushManager
	{
		#region |   Members   |

		private readonly IConvert iConvert;
		private readonly IPresentationConfiguration iPresentationConfiguration;
		private readonly IPushTokenService iPushTokenService;
		private readonly ITTPushMessageListener iTTPushMessageListener;
		
		/// <summary>
		/// Null when there is no connection, which turns Disconnect into a no-op.
		/// </summary>
		private BayeuxClient client;

		/// <summary>
		/// Never reset, so handshake message ids keep rising across reconnects: 1, then 2, and so
		/// on.
		/// </summary>
		private int messageId;

		private IList<IClientSessionChannel> subscribedChannels;
		private IList<IClientSessionChannel> listenerChannels;

		#endregion

		#region |  Init  |

		public TTPushManager(IConvert iConvert,
							 IPushTokenService iPushTokenService,
							 IPresentationConfiguration iPresentationConfiguration,
							 ITTPushMessageListener iTTPushMessageListener)
		{
			this.iConvert = Guard.ArgumentNotNullAndReturn(iConvert, nameof(iConvert));
			this.iPushTokenService = Guard.ArgumentNotNullAndReturn(iPushTokenService, nameof(iPushTokenService));
			this.iPresentationConfiguration = Guard.ArgumentNotNullAndReturn(iPresentationConfiguration, nameof(iPresentationConfiguration));
			this.iTTPushMessageListener = Guard.ArgumentNotNullAndReturn(iTTPushMessageListener, nameof(iTTPushMessageListener));
		}

		#endregion

		#region |   Functions   |

		public async Task ConnectAsync(IList<Asset> assets, TTPushType pushType)
		{
			// Disconnect also stops a client that is still handshaking or failed before it
			// connected, so it is not left running beside the new one.
			Disconnect();

			// Both lists must exist before InitializeClientAsync and SubscribeToPush run, because
			// AddListeners and SubscribeToPush add to them.
			subscribedChannels = new List<IClientSessionChannel>();
			listenerChannels = new List<IClientSessionChannel>();

			await InitializeClientAsync(pushType);
			SubscribeToPush(assets, pushType);
		}

		public void Disconnect()
		{
			if (client != null)
			{
				UnsubscribeFromPush();
				client.Disconnect();
				client = null;

				return;
			}
		}

		private async Task InitializeClientAsync(TTPushType pushType)
		{
            var transports = new List<ClientTransport> { new LongPollingTransport(null) };
            client = new BayeuxClient(iPresentationConfiguration.TeletraderPushBaseUrl, transports);

			AddListeners();

			// A null token throws after the client already exists, so the exception leaves
			// ConnectAsync before any asset channel is subscribed.
			var pushToken = await iPushTokenService.GetTokenAsync();

			if(pushToken == null)
            {
				throw new Exception("Error obtaining token for TeleTrader Push handshake");
            }

			var handshakeOptions = GetHandshakeOptions(pushToken.Token, pushType);

			// Not necessary to attach a listener for a response since
			// events will reach the MessageHandleListener individually
			client.Handshake(handshakeOptions);
		}

		/// <summary>
		/// Meta-channel messages go through the same listener and strategy lookup as symbol data.
		/// </summary>
		private void AddListeners()
		{
			var metaConnectChannel = client.GetChannel(TTPushChannel.MetaConnect);
			metaConnectChannel.AddListener(iTTPushMessageListener);
			listenerChannels.Add(metaConnectChannel);

			var metaDisconnectChannel = client.GetChannel(TTPushChannel.MetaDisconnect);
			metaDisconnectChannel.AddListener(iTTPushMessageListener);
			listenerChannels.Add(metaDisconnectChannel);

			var metaSubscribeChannel = client.GetChannel(TTPushChannel.MetaSubscribe);
			metaSubscribeChannel.AddListener(iTTPushMessageListener);
			listenerChannels.Add(metaSubscribeChannel);
		}

		/// <summary>
		/// Assets must not be null, or the foreach throws. An asset whose ProviderAssetCode is null
		/// is skipped.
		/// </summary>
		private void SubscribeToPush(IList<Asset> assets, TTPushType pushType)
		{
			foreach (var asset in assets)
			{
				// Every "tts-" is removed, not just a leading one; for example, "tts-12345"
				// becomes "12345" and the channel becomes "/teletrader/symbols/12345".
				var assetCode = asset.ProviderAssetCode?.Replace("tts-", "");

				if (assetCode != null)
				{
					// MessageHandleListener is subscribed on a per channel manner
					var channel = client.GetChannel(TTPushChannel.Subscribe + "/" + assetCode);
					channel.Subscribe(iTTPushMessageListener);
                    subscribedChannels.Add(channel);
                }
			}
		}

		private void UnsubscribeFromPush()
		{
			// Only the asset channels recorded by SubscribeToPush are unsubscribed here; the
			// meta-channel listeners are not removed.
			foreach (var channel in subscribedChannels)
			{
				channel.Unsubscribe();
			}

			subscribedChannels.Clear();
		}

		private int GetNextMessageId()
		{
			// Pre-increment, so the first id handed out is 1.
			return ++messageId;
		}

		private Dictionary<string, object> GetHandshakeOptions(string authToken, TTPushType pushType)
		{
			// The template's placeholders are replaced as plain text before parsing. PUSH_TYPE
			// becomes the enum member's name, and MESSAGE_ID becomes the next counter value, such
			// as 1 on the first handshake.
			var handshakeRequestJson = iPresentationConfiguration.TeletraderPushHandshakeOptionsJson;

			handshakeRequestJson = handshakeRequestJson
				.Replace(
					"{SYMBOL_FIDS}", 
					"ask,bid,change,changePercent,dateTime,high,last,low,open,tradeVolume,volume")
				.Replace("{AUTH_TOKEN}", authToken)
				.Replace("{PUSH_TYPE}", pushType.ToString())
				.Replace("{MESSAGE_ID}", GetNextMessageId().ToString());

			// After substitution the text must still parse as JSON into a string-keyed dictionary,
			// and that dictionary is what Handshake receives.
			return iConvert.DeserializeObject<Dictionary<string, object>>(handshakeRequestJson);
		}

		#endregion
	}
}

/*
 * Orders push connect and disconnect requests that arrive through messaging. Each SubscribeToPush
 * or UnsubscribeFromPush message becomes an event in a queue, and the queue is drained one event
 * at a time. While a drain is running, new messages only enqueue. A failed connect is logged and
 * reported as a network issue whose retry callback puts the same event back in the queue. Start
 * must run before any messages arrive.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.Events;
using DravaLix.Mobile.Framework.Network.Contracts;
using DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush;
using DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush.Events;
using DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush.Manager;
using DravaLix.Mobile.Presentation.Background.Implementations.TeletraderPush.Events;
using DravaLix.Mobile.ViewModels.Contracts;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DravaLix.Mobile.Domain.DTOs;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.Presentation.Background.Implementations.TeletraderPush
{
	public class TeletraderPushBackgroundTask : ITeletraderPushBackgroundTask, INetworkIssueSender
	{
		#region |   Members   |

		private readonly IMessaging iMessaging;
		private readonly ITTPushManager iTTPushManager;
		private readonly ILogger iLogger;
		
		/// <summary>
		/// Start replaces the queue, so calling Start again drops any events still waiting.
		/// </summary>
		private Queue<ITTPushBackgroundEvent> events;

		// Allow to process events one by one
		private bool isProcessing;

		#endregion

		#region |  Init  |

		public TeletraderPushBackgroundTask(IMessaging iMessaging,
											ITTPushManager iTTPushManager, 
											ILogger iLogger)
		{
			this.iMessaging = Guard.ArgumentNotNullAndReturn(iMessaging, nameof(iMessaging));
			this.iTTPushManager = Guard.ArgumentNotNullAndReturn(iTTPushManager, nameof(iTTPushManager));
			this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
		}

		#endregion

		#region |   Functions   |

		public Task StartAsync()
		{
			return Task.CompletedTask;
		}

		public void Start()
		{
			try
			{
				events = new Queue<ITTPushBackgroundEvent>();
				isProcessing = false;

				SubscribeToMessages();
			}
			catch (Exception ex)
			{
				iLogger.LogError(ex, "Error connecting to Teletrader");
			}
		}

		private void SubscribeToMessages()
		{
			iMessaging.Subscribe<ITTPushReceiver, ViewModels.Models.DTOs.PushSubscribeDto>(
				this,
				Constants.Messages.SubscribeToPush,
				async (sender, pushSubscribeDto) =>
				{
					var backgroundEvent = new TTPushBackgroundEventSubscribe
					{
						PushType = pushSubscribeDto.PushType,
						Assets = pushSubscribeDto.Assets
					};

					await AddEvent(backgroundEvent);
				}
			);

			iMessaging.Subscribe<ITTPushReceiver>(
				this,
				Constants.Messages.UnsubscribeFromPush,
				async (sender) =>
				{
					var backgroundEvent = new TTPushBackgroundEventUnsubscribe();

					await AddEvent(backgroundEvent);
				}
			);
		}

		private async Task AddEvent(ITTPushBackgroundEvent pushEvent)
		{
			events.Enqueue(pushEvent);

			// The flag stays true while an event is awaited. A message that arrives meanwhile only
			// enqueues, and the running drain picks it up when the current event finishes.
			if (!isProcessing)
			{
				await ProcessNextEvent();
			}
		}

		private async Task ProcessNextEvent()
		{
			if (events.Count > 0)
			{
				isProcessing = true;

				var backgroundEvent = events.Dequeue();

				// An event of any type other than these two is dequeued and dropped.
				switch (backgroundEvent)
				{
					case TTPushBackgroundEventSubscribe subscribeEvent:
						await ProcessEvent(subscribeEvent);
						break;

					case TTPushBackgroundEventUnsubscribe unsubscribeEvent:
						await ProcessEvent(unsubscribeEvent);
						break;
				}

				// Draining recurses until the queue is empty and only then clears isProcessing.
				// For example, if B is queued while A connects, A finishes, then B runs, then the
				// flag resets.
				if (events.Count > 0)
				{
					await ProcessNextEvent();
				}
				else
				{
					isProcessing = false;
				}
			}
		}

		private async Task ProcessEvent(TTPushBackgroundEventSubscribe pushEvent)
		{
			try
			{
				await iTTPushManager.ConnectAsync(pushEvent.Assets, pushEvent.PushType);
			}
			catch (Exception ex)
			{
				iLogger.LogError(ex, $"Error processing Teletrader Background Event of type {pushEvent.PushType}");

				// The retry callback captures the original event, so a retry enqueues the same
				// assets and push type again. NetworkUnknownStrategy matches on this non-null
				// callback.
				var networkStatusDto = new NetworkStatusDto
				{
					RetryCallback = async () =>
					{
						await AddEvent(pushEvent);
					}
				};

				// The exception is not rethrown, so ProcessNextEvent keeps draining after a failed
				// connect.
				iMessaging.Send<INetworkIssueSender, NetworkStatusDto>(this, "CheckNetworkStatus", networkStatusDto);
			}
		}

		private Task ProcessEvent(TTPushBackgroundEventUnsubscribe pushEvent)
		{
			iTTPushManager.Disconnect();
			return Task.CompletedTask;
		}

		#endregion
	}
}

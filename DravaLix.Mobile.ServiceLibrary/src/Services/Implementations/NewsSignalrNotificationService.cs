using System;
using System.Threading.Tasks;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.ServiceLibrary.Configuration.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Contracts;
using DravaLix.Mobile.ServiceLibrary.Rest.Models.Contract;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.Domain.Entities;
using DravaLix.Mobile.Framework.Events;
using DravaLix.Practices.Common.Standard.Utility;
using Microsoft.AspNetCore.SignalR.Client;
using HubConnectionBuilder = Microsoft.AspNetCore.SignalR.Client.HubConnectionBuilder;

namespace DravaLix.Mobile.ServiceLibrary.Services.Implementations
{
	public class NewsSignalrNotificationService : INewsSignalrNotificationService, INewsPushSender
	{
        private readonly IRestConfiguration iRestConfiguration;
        private readonly IMessaging iMessaging;
		private readonly ITokenI3Rest iTokenI3Rest;
		private readonly ILogger iLogger;
		private readonly IUserConfigurationService iUserConfigurationService;
		private readonly ISignalsNotificationConfiguration iSignalsNotificationConfiguration;
        
		private HubConnection hubConnection;
        private TokenI3 token;

		public NewsSignalrNotificationService(IRestConfiguration iRestConfiguration, IMessaging iMessaging, ITokenI3Rest iTokenI3Rest, ILogger iLogger, IUserConfigurationService iUserConfigurationService, ISignalsNotificationConfiguration iSignalsNotificationConfiguration)
		{
            this.iRestConfiguration = Guard.ArgumentNotNullAndReturn(iRestConfiguration, nameof(iRestConfiguration));
            this.iMessaging = Guard.ArgumentNotNullAndReturn(iMessaging, nameof(iMessaging));
			this.iTokenI3Rest = Guard.ArgumentNotNullAndReturn(iTokenI3Rest, nameof(iTokenI3Rest));
			this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
			this.iUserConfigurationService = Guard.ArgumentNotNullAndReturn(iUserConfigurationService, nameof(iUserConfigurationService));
			this.iSignalsNotificationConfiguration = Guard.ArgumentNotNullAndReturn(iSignalsNotificationConfiguration, nameof(iSignalsNotificationConfiguration));
		}

		/// <summary>
		/// async void: the caller cannot await it, so errors surface only through the catch below.
		/// </summary>
		public async void InitializeConnection()
		{
			try
			{
                hubConnection = new HubConnectionBuilder()
                    .WithUrl($"{iRestConfiguration.PushServerUrl + iRestConfiguration.PostProxy}", x => x.Headers.Add("Origin", "https://www.dravalix.example"))
                    .WithAutomaticReconnect()
                    .Build();

				// The payload is ignored; subscribers get only a "NewNewsPush" signal and must
				// fetch the posts themselves.
				hubConnection.On<object>(iRestConfiguration.PostPushEvent, (data) =>
                {
                    iMessaging.Send<INewsPushSender>(this, "NewNewsPush");
				});

				// The Closed handler is attached before the first start so that a drop right after
				// connecting is still handled.
				HandleConnectionClosed();

				await ConnectAsync();
			}
			catch (Exception e)
			{
				iLogger.LogError(e, "Error obtaining Authorization I3 Token");
			}
		}
		
        private void HandleConnectionClosed()
		{
			hubConnection.Closed += async (error) =>
			{
				// Waits a random whole 0 to 4 seconds before each restart, so clients do not all
				// reconnect at the same moment, and tries again until the connection starts.
				do
				{
					await Task.Delay(new Random().Next(0, 5) * 1000);
					await ConnectAsync();
				}
				while (hubConnection.State == HubConnectionState.Disconnected);
			};

			// An automatic reconnect is a new connection for the server, so it is subscribed again.
			hubConnection.Reconnected += async (connectionId) =>
			{
				await SubscribeAsync();
			};
		}

		/// <summary>
		/// Subscribes on the server with the current culture and the configured subscription.
		/// </summary>
		private Task SubscribeAsync()
		{
			return hubConnection.InvokeAsync("subscribe", iUserConfigurationService.CurrentCulture, iSignalsNotificationConfiguration.PushNotificationSubscription);
		}

		private async Task ConnectAsync()
		{
            // ContinueWith observes a failed start and logs it, so ConnectAsync itself does not
            // throw on a start failure.
            await hubConnection.StartAsync().ContinueWith((task) =>
			{
                if (!task.IsFaulted)
                {
                    // After a successful start, the first one or a restart in the Closed handler,
                    // subscribes on the server with the current culture and the configured
                    // subscription; a failed subscribe is logged.
                    SubscribeAsync()
                        .ContinueWith((subscribe) => iLogger.LogError(subscribe.Exception.GetBaseException(), $"NewsSignalrNotificationService:: subscribe fail"), TaskContinuationOptions.OnlyOnFaulted);
                }
                else
                {
                    iLogger.LogError(task.Exception.GetBaseException(), $"NewsSignalrNotificationService:: start connection fail");
                }
			});
		}
	}
}

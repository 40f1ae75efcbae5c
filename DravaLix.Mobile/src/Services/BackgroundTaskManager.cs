/*
 * Holds the app's background tasks and starts them one after another.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.Presentation.Background.Contracts;
using DravaLix.Mobile.Presentation.Background.Contracts.NetworkIssues;
using DravaLix.Mobile.Presentation.Background.Contracts.TeletraderPush;

namespace DravaLix.Mobile.Services
{
	public class BackgroundTaskManager : IBackgroundTaskManager
	{
		#region Properties

		private IList<IBackgroundTask> backgroundTasks;

		#endregion

		#region Constructors

		public BackgroundTaskManager()
		{
		}

		#endregion

		/// <summary>
		/// Must run before StartAsync, because the task list is only created here, resolving both
		/// tasks from the service locator.
		/// </summary>
		public void Initialize()
		{
			backgroundTasks = new List<IBackgroundTask>()
			{
				ServiceLocator.Resolve<ITeletraderPushBackgroundTask>(),
				ServiceLocator.Resolve<INetworkIssuesBackgroundTask>(),
			};
		}

		public async Task StartAsync()
		{
			// Each task gets its synchronous Start, then its StartAsync is awaited before the next
			// task begins.
			foreach (var backgroundTask in backgroundTasks)
			{
				backgroundTask.Start();
				await backgroundTask.StartAsync();
			}
		}
	}
}

using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;

namespace DravaLix.Mobile.AppStart
{
	public static class SignalRConfig
	{
		/// <summary>
		/// You must call this method after configure basic app configs, https and other external config needed.
		/// </summary>
		public static void Initialize()
		{
			// Calendar and news live connections are opened in this order, both through
			// ServiceLocator, so IoC must be configured first.
			ServiceLocator.Resolve<ICalendarSignalrNotificationService>().InitializeConnection();
			ServiceLocator.Resolve<INewsSignalrNotificationService>().InitializeConnection();
		}
	}
}

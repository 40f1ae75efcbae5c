/*
 * Starts App Center with crash reporting, taking the connection string from the configuration
 * registered in the service locator; nothing starts if no configuration resolves.
 */
using DravaLix.Mobile.Configuration;
using DravaLix.Mobile.Framework.IoC;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;

namespace DravaLix.Mobile.AppStart
{
	public static class AppCenterConfig
	{
		#region Public methods

		public static void Initialize()
		{
			IXamarinFormsConfiguration iXamarinFormsConfiguration = ServiceLocator.Resolve<IXamarinFormsConfiguration>();

			if (iXamarinFormsConfiguration != null)
				AppCenter.Start(iXamarinFormsConfiguration.AppCenterConnectionString, typeof(Crashes));
		}

		#endregion
	}
}

/*
 * Runs app configuration with dependencies registered first, since both the App Center setup and
 * the logger setup resolve their objects from the service locator filled by that step.
 */
using System.Collections.Generic;
using DravaLix.DependencyInjection.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Framework.Logging;

namespace DravaLix.Mobile.AppStart
{
	public static class Startup
	{
		#region Public methods

		public static void ConfigureApp(List<IModule> specificModule)
		{
			IoCConfig.RegisterDependencies(specificModule);
			AppCenterConfig.Initialize();

			var iLoggerConfig = ServiceLocator.Resolve<ILoggerConfig>();
			iLoggerConfig.RegisterLogger();
		}

		#endregion
	}
}

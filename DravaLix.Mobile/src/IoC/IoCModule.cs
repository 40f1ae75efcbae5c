/*
 * Registers this assembly's configuration and its platform service wrappers with the dependency
 * container, each as a singleton mapped from its interface, so every resolve of an interface
 * returns one shared instance per container.
 */
using DravaLix.DependencyInjection.Abstractions.Standard;
using DravaLix.Mobile.Configuration;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.Services;

namespace DravaLix.Mobile.IoC
{
	public class IoCModule : IModule
	{
		public void Register(IServiceCollection services)
		{
			RegisterConfiguration(services);
			RegisterServices(services);
		}

		private void RegisterConfiguration(IServiceCollection services)
		{
			services.AddSingleton<IXamarinFormsConfiguration, XamarinFormsConfiguration>();
		}

		private void RegisterServices(IServiceCollection services)
		{
			services.AddSingleton<IShare, Share>();
			services.AddSingleton<IBrowser, Browser>();
			services.AddSingleton<IConnectivityManager, ConnectivityManager>();
			services.AddSingleton<IEmailService, EmailService>();
			services.AddSingleton<IDeviceInfoService, DeviceInfoService>();
			services.AddSingleton<IAppInfoService, AppInfoService>();
			// BackgroundTaskManager has a parameterless constructor and resolves its tasks itself
			// through the service locator in Initialize.
			services.AddSingleton<IBackgroundTaskManager, BackgroundTaskManager>();
			services.AddSingleton<IAppStoreReviewService, AppStoreReviewService>();
			services.AddSingleton<IUriSchemeLauncherService, UriSchemeLauncherService>();
		}
	}
}

/*
 * Returns the app's name, package name, build number and version as reported by Xamarin.Essentials
 * AppInfo, without caching.
 */
using DravaLix.Mobile.Framework.Services.Contracts;
using Xamarin.Essentials;

namespace DravaLix.Mobile.Services
{
	public class AppInfoService : IAppInfoService
	{
		public string GetName()
		{
			return AppInfo.Name;
		}

		public string GetPackageName()
		{
			return AppInfo.PackageName;
		}

		public string GetBuildNumber()
		{
			return AppInfo.BuildString;
		}

		public string GetVersion()
		{
			return AppInfo.VersionString;
		}
	}
}

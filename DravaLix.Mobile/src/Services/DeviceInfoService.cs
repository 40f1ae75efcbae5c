/*
 * Returns the device model, platform name, OS version and manufacturer from Xamarin.Essentials
 * DeviceInfo; the platform is turned into text with ToString.
 */
using DravaLix.Mobile.Framework.Services.Contracts;
using Xamarin.Essentials;

namespace DravaLix.Mobile.Services
{
	public class DeviceInfoService : IDeviceInfoService
	{
		public string GetModel()
		{
			return DeviceInfo.Model;
		}

		public string GetPlatform()
		{
			return DeviceInfo.Platform.ToString();
		}

		public string GetVersion()
		{
			return DeviceInfo.VersionString;
		}

		public string GetManufacturer()
		{
			return DeviceInfo.Manufacturer;
		}
	}
}

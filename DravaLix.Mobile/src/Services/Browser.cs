/*
 * Forwards browser open requests to Xamarin.Essentials through explicit interface implementations,
 * so they are callable only through IBrowser.
 */
using System;
using System.Threading.Tasks;
using DravaLix.Mobile.Framework.Enums;
using DravaLix.Mobile.Framework.Services.Contracts;
using XF = Xamarin;

namespace DravaLix.Mobile.Services
{
	public class Browser : IBrowser
	{
		Task IBrowser.OpenAsync(string uri)
		{
			return XF.Essentials.Browser.OpenAsync(uri);
		}

		Task IBrowser.OpenAsync(string uri, BrowserLaunchMode launchMode)
		{
			// The launch mode is cast by numeric value, so the app's BrowserLaunchMode members
			// must match the Xamarin.Essentials ones value for value.
			return XF.Essentials.Browser.OpenAsync(uri, (XF.Essentials.BrowserLaunchMode)launchMode);
		}

		Task IBrowser.OpenAsync(Uri uri)
		{
			return XF.Essentials.Browser.OpenAsync(uri);
		}

		Task<bool> IBrowser.OpenAsync(Uri uri, BrowserLaunchMode launchMode)
		{
			return XF.Essentials.Browser.OpenAsync(uri, new XF.Essentials.BrowserLaunchOptions { LaunchMode = (XF.Essentials.BrowserLaunchMode)launchMode });
		}
	}
}

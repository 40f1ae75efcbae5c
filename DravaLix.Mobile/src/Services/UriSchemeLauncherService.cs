/*
 * Checks whether a URI can be opened and opens it through Xamarin.Essentials Launcher, accepting
 * either a string or a Uri and awaiting the library call.
 */
using System;
using System.Threading.Tasks;
using DravaLix.Mobile.Framework.Services.Contracts;
using Xamarin.Essentials;

namespace DravaLix.Mobile.Services
{
	public class UriSchemeLauncherService : IUriSchemeLauncherService
	{
		public async Task<bool> CanOpenAsync(string uri)
		{
			return await Launcher.CanOpenAsync(uri);
		}

		public async Task OpenAsync(string uri)
		{
			await Launcher.OpenAsync(uri);
		}

		public async Task<bool> CanOpenAsync(Uri uri)
		{
			return await Launcher.CanOpenAsync(uri);
		}

		public async Task OpenAsync(Uri uri)
		{
			await Launcher.OpenAsync(uri);
		}
	}
}

/*
 * Picks the app culture and applies it as the default for new threads and for the calling thread.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using DravaLix.Mobile.ServiceLibrary.Configuration;
using DravaLix.Mobile.ViewModels.Configuration.Models;

namespace DravaLix.Mobile.AppStart
{
	public static class CultureConfig
	{
		#region Public methods

		public static void SetAppCulture(List<AppLanguageItem> appLanguages)
		{
			var currentCulture = Settings.CurrentCulture;

			// With no saved culture, the system culture is used only if its IETF tag matches an
			// app language code; for example "fr-FR" with no "fr-FR" entry falls back to "en-US".
			if (currentCulture == null)
			{
				var cultureSystem = appLanguages.FirstOrDefault(x => x.Code == CultureInfo.CurrentCulture.IetfLanguageTag);

				if (cultureSystem != null)
					currentCulture = new CultureInfo(cultureSystem.Code);
				else
					currentCulture = new CultureInfo("en-US");
			}

			CultureInfo.DefaultThreadCurrentCulture = currentCulture;
			CultureInfo.DefaultThreadCurrentUICulture = currentCulture;
			Thread.CurrentThread.CurrentCulture = currentCulture;
			Thread.CurrentThread.CurrentUICulture = currentCulture;
		}

		#endregion
	}
}

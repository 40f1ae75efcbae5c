/*
 * Holds process-wide culture and time zone in writable static properties, set once by the static
 * constructor. The culture comes from the language code saved in the local settings database, and
 * the time zone starts as UTC.
 */
using System;
using System.Globalization;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.DataAccess.RepositoryImplementations;
using DravaLix.Mobile.Framework.IoC;

namespace DravaLix.Mobile.ServiceLibrary.Configuration
{
    public static class Settings
    {
        private static readonly ILogger Logger;

        public static CultureInfo CurrentCulture { get; set; }
        public static TimeZoneInfo CurrentTimeZone { get; set; }

        static Settings()
        {
            // Resolved before GetCurrentCulture runs, because that method's catch block logs
            // through Logger.
            Logger = ServiceLocator.Resolve<ILogger>();

            CurrentCulture = GetCurrentCulture();
            CurrentTimeZone = TimeZoneInfo.Utc;
        }

        private static CultureInfo GetCurrentCulture()
        {
            CultureInfo result = null;

            try
            {
                using (var settingsRepository = new SettingsSimpleLocalDatabase())
                {
                    var currentSetting = settingsRepository.GetItemsAsync().Result;
                    if (currentSetting != null && !string.IsNullOrEmpty(currentSetting.LanguageCode))
                    {
                        result = new CultureInfo(currentSetting.LanguageCode);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error get current culture.");
            }

            // Returns null when no setting or language code is stored, or when the read or the
            // CultureInfo constructor throws; such errors are only logged.
            return result;
        }
    }
}

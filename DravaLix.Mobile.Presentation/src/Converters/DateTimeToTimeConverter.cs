/*
 * Formats a DateTime as hours and minutes only. It converts to local time when the user's
 * local-time setting is on; otherwise it leaves the value as given and adds a GMT suffix. The
 * setting is read on each call, and input that is not a DateTime becomes an empty string.
 */
using System;
using System.Globalization;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
    public class DateTimeToTimeConverter : IValueConverter
    {
        #region Constructor

        readonly IUserConfigurationService iUserConfigurationService;

        public DateTimeToTimeConverter()
        {
            iUserConfigurationService = ServiceLocator.Resolve<IUserConfigurationService>();
        }

        #endregion

        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime dateTime)
            {
                var localTimezoneIsActive = iUserConfigurationService.LocaltimezoneIsActive;
                // ToLocalTime treats a value of Unspecified kind as UTC and leaves a value that is
                // already of Local kind unchanged.
                var date = localTimezoneIsActive ? dateTime.ToLocalTime() : dateTime;
                var gmt = localTimezoneIsActive ? string.Empty : $" {AppResources.GMT}";

                var dateFormat = date.ToString("HH:mm");

                return string.IsNullOrEmpty(dateFormat) ? string.Empty : dateFormat + gmt;
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}

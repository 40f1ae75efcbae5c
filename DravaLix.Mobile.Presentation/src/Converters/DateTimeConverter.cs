/*
 * Formats a DateTime for display. When the user's local-time setting is on, the value is shown in
 * local time with no suffix; otherwise it is shown as given with a GMT suffix. The text is
 * shortened when the date is today or falls in the current year, and the setting is read from the
 * user configuration service on every conversion.
 */
using System;
using System.Globalization;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
    public class DateTimeConverter : IValueConverter
    {
        #region Constructor

        readonly IUserConfigurationService iUserConfigurationService;

        public DateTimeConverter()
        {
            // Resolved once for each converter instance from the service locator, so the service
            // must be registered before the converter is constructed.
            iUserConfigurationService = ServiceLocator.Resolve<IUserConfigurationService>();
        }

        #endregion

        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime dateTime)
            {
                var localTimezoneIsActive = iUserConfigurationService.LocaltimezoneIsActive;
                var date = localTimezoneIsActive ? dateTime.ToLocalTime() : dateTime;
                var gmt = localTimezoneIsActive ? string.Empty : $" {AppResources.GMT}";

                var dateTimeFormat = GetDateTimeFormat(date, localTimezoneIsActive);

                // ToString uses the thread's current culture, not the culture argument, for month
                // names.
                var dateFormat = date.ToString(dateTimeFormat);

                return string.IsNullOrEmpty(dateFormat) ? string.Empty : dateFormat + gmt;
            }

            return string.Empty;
        }

        /// <summary>
        /// The controls bind dates two-way, so the text they hold is offered back; it is not a
        /// date, and the source keeps its value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        #endregion

        #region Private methods

        string GetDateTimeFormat(DateTime dateTime, bool localTimezoneIsActive)
        {
            string dateTimeFormat = null;

            // Today is taken in the same zone as the value being formatted. For example, with the
            // setting off, a value on today's UTC date gives text like "14:05 GMT", one from
            // earlier this year uses "MMM dd, HH:mm", and an older one also includes the year.
            var now = localTimezoneIsActive ? DateTime.Now.Date : DateTime.UtcNow.Date;

            if (dateTime.Date == now)
            {
                dateTimeFormat = "HH:mm";
            }
            else if (dateTime.Year == now.Year)
            {
                dateTimeFormat = "MMM dd, HH:mm";
            }
            else
            {
                dateTimeFormat = "MMM dd yyyy, HH:mm";
            }

            return dateTimeFormat;
        }

        #endregion
    }
}

/*
 * Builds an icon path or name by placing the bound string into a format string passed as the
 * converter parameter; a value that is not a string gives null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
    public class IconToSvgWithPrefixConverter : IValueConverter
    {
        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string icon)
            {
                var formatedIcon = icon;

                if (parameter is string iconFormat)
                {
                    // For example, the parameter "icons/{0}.svg" with "home" gives
                    // "icons/home.svg"; without a string parameter the icon is returned unchanged.
                    formatedIcon = string.Format(iconFormat, formatedIcon);
                }

                return formatedIcon;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}

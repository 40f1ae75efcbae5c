/*
 * Gives true only for a DateTime earlier than the current UTC time; anything else gives false.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
    /// <summary>
    /// True for a UTC date already past.
    /// </summary>
    public class PastDateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Kind is not checked, so a local DateTime is compared as if it were UTC.
            return value is DateTime dateUtc && dateUtc < DateTime.UtcNow;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

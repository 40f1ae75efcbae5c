/*
 * Uppercases a string and returns null for any other value, null included.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
    /// <summary>
    /// Writes a text in capitals.
    /// </summary>
    public class ToUpperCaseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ToUpper without arguments uses the current culture, not the culture parameter passed
            // in.
            return (value as string)?.ToUpper();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

using System;
using System.Globalization;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
    /// <summary>
    /// Writes a text with only its first letter in capitals, e.g. "CLEAR ALL" gives "Clear all".
    /// </summary>
    public class ToCamelCaseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is string text && text.Length > 0 ? char.ToUpper(text[0]) + text.Substring(1).ToLower() : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

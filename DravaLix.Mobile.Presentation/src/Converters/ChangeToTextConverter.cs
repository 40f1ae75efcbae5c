/*
 * Formats a percentage change with an explicit sign and two decimals; a value that is not a double
 * shows as a dash.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
    public class ChangeToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double doubleValue)
            {
                // The sign is written by hand and the magnitude comes from Math.Abs, so with a
                // point separator 1.5 gives "+1.50%", -0.256 gives "-0.26%" and 0 gives "0.00%".
                return string.Format("{0}{1:0.00}%", doubleValue > 0 ? "+" : (doubleValue < 0 ? "-" : string.Empty), Math.Abs(doubleValue));
            }
            return "-";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

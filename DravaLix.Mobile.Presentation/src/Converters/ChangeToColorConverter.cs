/*
 * Picks a text colour for a signed number: a positive double gives green, a negative one red, and
 * zero or any non-double value the primary text colour.
 */
using System;
using System.Globalization;
using DravaLix.Mobile.Presentation.Resources.Colors;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
    public class ChangeToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double doubleValue)
            {
                return Color.FromHex(doubleValue > 0 ? ColorResources.Green : (doubleValue < 0 ? ColorResources.Red : ColorResources.PrimaryTextColor));
            }
            // Null and boxed integers land here too, since only a boxed double matches the pattern
            // above.
            return Color.FromHex(ColorResources.PrimaryTextColor);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

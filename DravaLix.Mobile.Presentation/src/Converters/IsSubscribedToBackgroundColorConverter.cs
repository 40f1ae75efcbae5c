/*
 * Returns the Green colour resource parsed from hex for a boxed true, and DefaultColor for false,
 * null or any non-bool value.
 */
using System;
using System.Globalization;
using DravaLix.Mobile.Presentation.Resources.Colors;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
    /// <summary>
    /// The subscribe button's colour: green once subscribed.
    /// </summary>
    public class IsSubscribedToBackgroundColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Color.FromHex(value is true ? ColorResources.Green : ColorResources.DefaultColor);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; a two-way binding through this converter throws.
            throw new NotImplementedException();
        }
    }
}

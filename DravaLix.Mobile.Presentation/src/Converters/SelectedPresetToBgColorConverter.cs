/*
 * Passes the bound value and the binding's converter parameter to SetColorConverter.SetColor with
 * BackgroundColor; SelectedPresetToTxtColorConverter makes the same call with TextColor.
 */
using System;
using System.Globalization;
using DravaLix.Mobile.Presentation.Enums;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
    /// <summary>
    /// A preset button's background: highlighted when it is the selected preset.
    /// </summary>
    public class SelectedPresetToBgColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return SetColorConverter.SetColor(value, parameter, AttributesElementEnum.BackgroundColor);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: converting back throws NotImplementedException.
            throw new NotImplementedException();
        }
    }
}

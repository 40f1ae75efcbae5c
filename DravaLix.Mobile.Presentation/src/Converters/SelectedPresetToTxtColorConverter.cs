using System;
using System.Globalization;
using DravaLix.Mobile.Presentation.Enums;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
    /// <summary>
    /// A preset button's text colour: highlighted when it is the selected preset.
    /// </summary>
    public class SelectedPresetToTxtColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return SetColorConverter.SetColor(value, parameter, AttributesElementEnum.TextColor);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

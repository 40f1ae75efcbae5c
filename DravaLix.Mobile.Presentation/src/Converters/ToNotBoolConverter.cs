using System;
using System.Globalization;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
	public class ToNotBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var convertValue = value as bool?;

            // A value that is not a bool, null among them, is passed back unchanged.
            return convertValue.HasValue ? !convertValue.Value : value;
        }

        /// <summary>
        /// Negation undoes itself, so converting back applies the same conversion and a two-way
        /// binding returns the original value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value, targetType, parameter, culture);
        }
    }
}

/*
 * Returns NewTextValue of a TextChangedEventArgs and null for any other value.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
    /// <summary>
    /// The text after a change.
    /// </summary>
    public class TextChangedEventArgsToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as TextChangedEventArgs)?.NewTextValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: converting back throws NotImplementedException.
            throw new NotImplementedException();
        }
    }
}

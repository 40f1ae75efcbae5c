/*
 * Picks the Unsubscribe text for a boxed true and the Subscribe text for anything else, null
 * included.
 */
using System;
using System.Globalization;
using DravaLix.Mobile.Presentation.Resources.Localization;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
    /// <summary>
    /// The subscribe button's text: what a tap would do.
    /// </summary>
    public class IsSubscribedToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The pattern matches only a bool true, so a string "true" still gives Subscribe.
            return value is true ? AppResources.Unsubscribe : AppResources.Subscribe;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: converting back throws NotImplementedException.
            throw new NotImplementedException();
        }
    }
}

/*
 * Enables a control only when the bound integer is strictly above the threshold passed as a string
 * parameter, so a value of 5 with "5" gives false; in every other case it returns true.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
    public class VolatilityToIsEnabledConverter : IValueConverter
    {
        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = true;

            if (value is int valueInt)
            {
                if (parameter is string threshold && !threshold.IsNullOrEmpty())
                {
                    // int.Parse throws on a threshold that is not an integer.
                    result = valueInt > int.Parse(threshold);
                }
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}

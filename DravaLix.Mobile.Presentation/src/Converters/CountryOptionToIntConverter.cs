/*
 * Maps CountryOption values to their integer values and back, for binding to integer properties;
 * any value that is not a CountryOption converts to 0.
 */
using System;
using System.Globalization;
using DravaLix.Mobile.ViewModels.Enums;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
    public class CountryOptionToIntConverter : IValueConverter
    {
        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int result = 0;

            if (value is CountryOption countryOption)
            {
                result = (int)countryOption;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = CountryOption.All;

            if (value is int valueInt)
            {
                // -1 is mapped to the enum value 0, and any other int is cast as it is, even if no
                // member has that value; a value that is not an int gives CountryOption.All.
                result = (CountryOption)(valueInt == -1 ? 0 : valueInt);
            }

            return result;
        }

        #endregion
    }
}

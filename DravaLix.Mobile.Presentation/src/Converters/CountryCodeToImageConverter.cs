/*
 * Maps a country code to the file name of its flag image by lowercasing the code. A string
 * converter parameter can then wrap that name. Any non-string value yields null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
    public class CountryCodeToImageConverter : IValueConverter
    {
        private const string PrefixFlag = "flag_{0}.svg";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is string countryCode)
            {
                var flagFile = string.Format(PrefixFlag, countryCode.ToLowerInvariant());

                // The parameter is a format string with a {0} placeholder for the file name, so
                // code "DE" with parameter "img/{0}" gives "img/flag_de.svg".
                if (parameter is string customFormat)
                {
                    flagFile = string.Format(customFormat, flagFile);
                }
                return flagFile;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

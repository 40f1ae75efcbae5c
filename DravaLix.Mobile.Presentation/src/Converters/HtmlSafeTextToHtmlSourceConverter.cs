/*
 * Turns HTML-entity-encoded text into an HtmlWebViewSource for a WebView; any value that is not a
 * string gives null.
 */
using System;
using System.Globalization;
using System.Web;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
    public class HtmlSafeTextToHtmlSourceConverter : IValueConverter
    {
        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            HtmlWebViewSource webViewSource = null;

            if (value is string html)
            {
                #pragma warning disable S5135 // Server-side XSS attacks should be prevented
                // Decoding restores the markup before it is rendered, so that
                // "&lt;p&gt;Hi&lt;/p&gt;" becomes "<p>Hi</p>" and the web view shows formatted
                // content rather than escaped tags.
                var sourceDecodedHTML = HttpUtility.HtmlDecode(html);
                #pragma warning restore S5135 // Server-side XSS attacks should be prevented

                webViewSource = new HtmlWebViewSource
                {
                    Html = sourceDecodedHTML
                };
            }

            return webViewSource;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}

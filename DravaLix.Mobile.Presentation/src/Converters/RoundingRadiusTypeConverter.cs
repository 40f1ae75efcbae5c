/*
 * Parses XAML text into a RoundingRadius from either one integer or four comma-separated integers,
 * given in the order top-left, top-right, bottom-right, bottom-left.
 */
using System;
using System.Globalization;
using DravaLix.Mobile.Presentation.Controls;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
    public class RoundingRadiusTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            if (!(value is null))
            {
                // Any other token count, a null value, or a token that is not an integer in the
                // invariant culture ends at the InvalidOperationException below.
                // NumberStyles.Number allows spaces around each token, so "8, 8, 0, 0" parses.
                var tokens = value.Split(',');
                int topLeft;
                switch (tokens.Length)
                {
                    case 1:
                        // A single value such as "12" goes to the one-argument constructor.
                        if (int.TryParse(tokens[0], NumberStyles.Number, CultureInfo.InvariantCulture, out topLeft))
                            return new RoundingRadius(topLeft);
                        break;
                    case 4:
                        int topRight;
                        int bottomRight;
                        int bottomLeft;
                        if (int.TryParse(tokens[0], NumberStyles.Number, CultureInfo.InvariantCulture, out topLeft) &&
                            int.TryParse(tokens[1], NumberStyles.Number, CultureInfo.InvariantCulture, out topRight) &&
                            int.TryParse(tokens[2], NumberStyles.Number, CultureInfo.InvariantCulture, out bottomRight) &&
                            int.TryParse(tokens[3], NumberStyles.Number, CultureInfo.InvariantCulture, out bottomLeft))
                            return new RoundingRadius(topLeft, topRight, bottomRight, bottomLeft);
                        break;
                }
            }

            throw new InvalidOperationException($"Cannot convert \"{value}\" into {typeof(RoundingRadius)}");
        }
    }
}

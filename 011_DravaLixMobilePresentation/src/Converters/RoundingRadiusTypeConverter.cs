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
                var tokens = value.Split(',');
                int hdp;
                switch (tokens.Length)
                {
                    case 1:
                        if (int.TryParse(tokens[0], NumberStyles.Number, CultureInfo.InvariantCulture, out hdp))
                            return new RoundingRadius(hdp);
                        break;
                    case 4:
                        int tlp;
                        int trp;
                        int brp;
                        if (int.TryParse(tokens[0], NumberStyles.Number, CultureInfo.InvariantCulture, out hdp) &&
                            int.TryParse(tokens[1], NumberStyles.Number, CultureInfo.InvariantCulture, out tlp) &&
                            int.TryParse(tokens[2], NumberStyles.Number, CultureInfo.InvariantCulture, out trp) &&
                            int.TryParse(tokens[3], NumberStyles.Number, CultureInfo.InvariantCulture, out brp))
                            return new RoundingRadius(hdp, tlp, trp, brp);
                        break;
                }
            }

            throw new InvalidOperationException($"Cannot convert \"{value}\" into {typeof(RoundingRadius)}");
        }
    }
}

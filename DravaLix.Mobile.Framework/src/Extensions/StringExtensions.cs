using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DravaLix.Mobile.Framework.Extensions
{
    public static class StringExtensions
    {
        private static readonly Regex hexColor = new Regex("^#([0-9A-Fa-f]{3,4}|[0-9A-Fa-f]{6}|[0-9A-Fa-f]{8})$");

        /// <summary>
        /// Parses invariant-culture numbers; anything else, null included, gives null.
        /// </summary>
        public static double? ToDoubleOrReturnNull(this string source)
        {
            return double.TryParse(source, NumberStyles.Any, CultureInfo.InvariantCulture, out double value) ? value : (double?)null;
        }

        /// <summary>
        /// Appends the suffix and cuts the text so that the whole is at most maxLength characters.
        /// </summary>
        public static string TrimmingChars(this string source, int maxLength, string suffix)
        {
            int room = Math.Max(0, maxLength - suffix.Length);
            return (source.Length > room ? source.Substring(0, room) : source) + suffix;
        }

        public static bool IsHexColor(this string source)
        {
            return source != null && hexColor.IsMatch(source);
        }
    }
}

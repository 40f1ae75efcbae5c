/*
 * Formats a chart data value as Java text with invariant-culture digits. The value must be a boxed
 * Java Double, or the cast fails.
 */
using Java.Lang;
using System.Globalization;

namespace DravaLix.Mobile.Base.Droid.Extensions
{
    public static class CharSequenceExtensions
    {

        /// <summary>
        /// decimalPlaces sets a fixed digit count: with 2, 3.14159 becomes 3.14, and with 3 it
        /// becomes 3.142.
        /// </summary>
        public static ICharSequence ToCharSequence(this IComparable value, int decimalPlaces)
        {
            return new Java.Lang.String(((double)(Java.Lang.Double)value).ToString(string.Format("F{0}", decimalPlaces), CultureInfo.InvariantCulture));
        }

        public static ICharSequence ToCharSequence(this IComparable value)
        {
            // Allows up to five decimals and drops trailing zeros, so 3.10 becomes 3.1 and
            // 1.234567 becomes 1.23457.
            return new Java.Lang.String(((double)(Java.Lang.Double)value).ToString("0.#####", CultureInfo.InvariantCulture));
        }

    }

}

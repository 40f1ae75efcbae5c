using Android.Content;
using Android.Runtime;
using Android.Util;


namespace DravaLix.Mobile.Base.Droid.Extensions
{
    public static class FloatExtensions
    {

        /// <summary>
        /// Converts from DIPs (Device Indepdendent Pixels) to Device pixels
        /// </summary>
        public static float ToDip(this float value, Context context)
        {
            // Scales by screen density, e.g. 1.5 dip is 3 px at density 2.
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, value, context.Resources.DisplayMetrics);
        }

    }

}

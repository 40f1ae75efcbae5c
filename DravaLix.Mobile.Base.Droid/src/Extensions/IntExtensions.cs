using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace DravaLix.Mobile.Base.Droid.Extensions
{

    public static class IntExtensions
    {

        /// <summary>
        /// Converts from DIPs (Device Indepdendent Pixels) to Device pixels
        /// </summary>
        public static int ToDip(this int value, Context context)
        {
            // Rounded to the nearest pixel, e.g. 1 dip at density 1.5 gives 2 px.
            return (int)Math.Round(TypedValue.ApplyDimension(ComplexUnitType.Dip, value, context.Resources.DisplayMetrics));
        }

    }

}

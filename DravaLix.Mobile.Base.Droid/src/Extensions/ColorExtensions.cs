/*
 * Builds an Android color from a 32-bit integer by passing the values of A, R, G and B, taken from
 * that integer, to Color.Argb.
 */
using DravaLix.Mobile.Framework.Extensions;
using AndroidColor = Android.Graphics.Color;

namespace DravaLix.Mobile.Base.Droid.Extensions
{

    public static class ColorExtensions
    {

        public static AndroidColor ToColor(this uint colorUInt)
        {
            return AndroidColor.Argb(colorUInt.A(), colorUInt.R(), colorUInt.G(), colorUInt.B());
        }

        public static AndroidColor ToColor(this int colorInt)
        {
            // The cast keeps every bit of the value, so -1 becomes 0xFFFFFFFF and then goes
            // through the same steps as the uint overload.
            uint colorUInt = (uint)colorInt; //http://stackoverflow.com/questions/8258145/how-to-convert-signed-to-unsigned-integer-in-c-sharp

            return AndroidColor.Argb(colorUInt.A(), colorUInt.R(), colorUInt.G(), colorUInt.B());
        }

    }

}

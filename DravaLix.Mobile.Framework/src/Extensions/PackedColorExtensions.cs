namespace DravaLix.Mobile.Framework.Extensions
{
    /// <summary>
    /// Channels of a colour packed as 0xAARRGGBB.
    /// </summary>
    public static class PackedColorExtensions
    {
        public static int A(this uint color) => (int)((color >> 24) & 0xFF);

        public static int R(this uint color) => (int)((color >> 16) & 0xFF);

        public static int G(this uint color) => (int)((color >> 8) & 0xFF);

        public static int B(this uint color) => (int)(color & 0xFF);
    }
}

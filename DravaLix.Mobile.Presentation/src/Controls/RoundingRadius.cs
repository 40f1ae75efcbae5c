/*
 * Immutable set of four corner radii; the TypeConverter attribute makes XAML attribute text go
 * through RoundingRadiusTypeConverter to build one.
 */
using DravaLix.Mobile.Presentation.Converters;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Controls
{
    /// <summary>
    /// Corner radii of a control, clockwise from the top left.
    /// </summary>
    [TypeConverter(typeof(RoundingRadiusTypeConverter))]
    public struct RoundingRadius
    {
        /// <summary>
        /// Example: new RoundingRadius(8) sets all four corners to 8.
        /// </summary>
        public RoundingRadius(double uniformRadius) : this(uniformRadius, uniformRadius, uniformRadius, uniformRadius)
        {
        }

        /// <summary>
        /// default(RoundingRadius) skips both constructors and leaves all four corners at 0.
        /// </summary>
        public RoundingRadius(double topLeft, double topRight, double bottomRight, double bottomLeft)
        {
            TopLeft = topLeft;
            TopRight = topRight;
            BottomRight = bottomRight;
            BottomLeft = bottomLeft;
        }

        public double TopLeft { get; }

        public double TopRight { get; }

        public double BottomRight { get; }

        public double BottomLeft { get; }
    }
}

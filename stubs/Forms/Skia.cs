// Stand-ins for SkiaSharp.Views.Forms (a canvas view that paints on a real SKSurface when asked
// to redraw) and SkiaSharp.Extended.Svg (SVG loading, handed on to Svg.Skia).
using System;
using System.IO;
using SkiaSharp;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }

        public SKImageInfo Info { get; }
    }

    public class SKCanvasView : View
    {
        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        /// <summary>Paints at once on a surface of the view's size (its requested size before layout).</summary>
        public void InvalidateSurface()
        {
            var info = new SKImageInfo(Pixels(Width, WidthRequest), Pixels(Height, HeightRequest));
            using (var surface = SKSurface.Create(info))
                PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
        }

        private static int Pixels(double size, double requested) =>
            (int)Math.Max(1, Math.Ceiling((size > 0 ? size : requested > 0 ? requested : 24) * (Device.Info?.ScalingFactor ?? 1)));
    }
}

namespace SkiaSharp.Extended.Svg
{
    public class SKSvg
    {
        private readonly global::Svg.Skia.SKSvg svg = new global::Svg.Skia.SKSvg();

        public SKPicture Picture => svg.Picture;

        public SKRect ViewBox => svg.Picture?.CullRect ?? SKRect.Empty;

        public SKPicture Load(Stream stream) => svg.Load(stream);
    }
}

/*
 * Draws an SVG embedded in the assembly holding ImageResources onto a SkiaSharp canvas inside a
 * borderless, transparent frame, optionally tinted to one colour. Changing ResourceId or Color
 * invalidates the canvas, and the paint handler then reloads the SVG, scales it to fit and draws
 * it.
 */
using System;
using System.IO;
using DravaLix.Mobile.Framework.Extensions;
using DravaLix.Mobile.Presentation.Resources.Images;
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Controls
{
    public class Icon : Frame
    {
        public const string SvgSource = "DravaLix.Mobile.Presentation.Resources.Images.Icons.{0}";

        public static readonly BindableProperty ResourceIdProperty = BindableProperty.Create(nameof(ResourceId), typeof(string), typeof(Icon), propertyChanged: RedrawCanvas);

        public string ResourceId
        {
            get => (string)GetValue(ResourceIdProperty);
            // The setter adds the Icons namespace in front of the name, so "home.svg" is stored as
            // DravaLix.Mobile.Presentation.Resources.Images.Icons.home.svg; a value stored
            // straight through SetValue, as a binding does, gets no prefix.
            set => SetValue(ResourceIdProperty, string.Format(SvgSource, value));
        }

        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(string), typeof(Icon), defaultValue: string.Empty, propertyChanged: RedrawCanvas);

        public string Color
        {
            get => (string)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        private readonly SKCanvasView canvasView = new SKCanvasView();

        public Icon()
        {
            Padding = new Thickness(0);
            BackgroundColor = Xamarin.Forms.Color.Transparent;
            HasShadow = false;

            Content = canvasView;
            canvasView.PaintSurface += CanvasViewOnPaintSurface;
        }

        private static void RedrawCanvas(BindableObject bindable, object oldvalue, object newvalue)
        {
            (bindable as Icon)?.canvasView.InvalidateSurface();
        }

        private void CanvasViewOnPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKCanvas canvas = args.Surface.Canvas;

            // Clearing first means a missing or invalid resource leaves a blank surface rather
            // than the previous icon.
            canvas.Clear();

            if (!IsValidResource(ResourceId))
            {
                return;
            }

            // Only resources in the assembly that holds ImageResources are found here; a name
            // that is not embedded there leaves the surface blank.
            using (Stream stream = typeof(ImageResources).Assembly.GetManifestResourceStream(ResourceId))
            {
                if (stream == null)
                {
                    return;
                }

                var svg = new SKSvg();

                svg.Load(stream);

                SKImageInfo info = args.Info;

                // Moves the origin to the centre, scales, then moves the view box centre onto it;
                // for a 100x50 surface and a 24x24 view box the factors are about 4.17 and 2.08,
                // so 2.08 is used and the icon fits the height, centred.
                canvas.Translate(info.Width / 2f, info.Height / 2f);

                SKRect skRect = svg.ViewBox;

                float displayWidthCoefficient = info.Width / skRect.Width;
                float displayHeightCoefficient = info.Height / skRect.Height;
                float coefficient = Math.Min(displayWidthCoefficient, displayHeightCoefficient);

                canvas.Scale(coefficient);
                canvas.Translate(-skRect.MidX, -skRect.MidY);

                if (Color.IsHexColor())
                {
                    //Source: http://developer.android.com/reference/android/graphics/PorterDuff.Mode.html#SRC_IN
                    using (var paint = new SKPaint())
                    {
                        // SrcIn keeps the picture's alpha but replaces its colour with the tint,
                        // so every drawn pixel takes the parsed colour.
                        paint.ColorFilter = SKColorFilter.CreateBlendMode(SKColor.Parse(Color), SKBlendMode.SrcIn);
                        canvas.DrawPicture(svg.Picture, paint);
                    }
                }
                else
                {
                    canvas.DrawPicture(svg.Picture);
                }
            }
        }

        private bool IsValidResource(string resourceId)
        {
            // Requires a non-empty name ending in .svg, compared ignoring case.
            return !string.IsNullOrEmpty(ResourceId) && ResourceId.EndsWith(".svg", StringComparison.CurrentCultureIgnoreCase);
        }
    }
}

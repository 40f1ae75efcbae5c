// Stand-in for Mono.Android's Android.Graphics (+ .Drawables) and Android.Webkit: colours,
// typefaces and drawables as values; a web view that keeps the page it is given.
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Content;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int argb;

        public Color(int argb) => this.argb = argb;

        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;

        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Gray => new Color(unchecked((int)0xFF888888));
        public static Color Transparent => new Color(0);

        public static Color Argb(int a, int r, int g, int b) => new Color((a & 0xFF) << 24 | (r & 0xFF) << 16 | (g & 0xFF) << 8 | (b & 0xFF));

        /// <summary>Reads "#RRGGBB" or "#AARRGGBB".</summary>
        public static Color ParseColor(string colorString)
        {
            var hex = colorString.TrimStart('#');
            var value = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            // Only hex digits are read: colour names such as "red", which Android accepts, throw a
            // FormatException here, and any length other than six is taken as ARGB as it stands.
            return new Color(unchecked((int)(hex.Length == 6 ? 0xFF000000 | value : value)));
        }

        public static implicit operator int(Color color) => color.argb;

        public override string ToString() => $"#{unchecked((uint)argb):X8}";
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1
    }

    public class Typeface : Java.Lang.Object
    {
        private Typeface(string familyName, TypefaceStyle style)
        {
            FamilyName = familyName;
            Style = style;
        }

        public string FamilyName { get; }

        public TypefaceStyle Style { get; }

        public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface(familyName, style);
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) => Color = color;

        public Color Color { get; }
    }

    public class GradientDrawable : Drawable
    {
        public int Color { get; private set; }
        public int StrokeWidth { get; private set; }
        public int StrokeColor { get; private set; }
        public float[] CornerRadii { get; private set; }

        public void SetColor(int argb) => Color = argb;

        public void SetStroke(int width, int color)
        {
            StrokeWidth = width;
            StrokeColor = color;
        }

        public void SetCornerRadii(float[] radii) => CornerRadii = radii;

        public void SetCornerRadius(float radius) => CornerRadii = new[] { radius, radius, radius, radius, radius, radius, radius, radius };
    }

    public class StateListDrawable : Drawable
    {
        public List<KeyValuePair<int[], Drawable>> States { get; } = new List<KeyValuePair<int[], Drawable>>();

        public void AddState(int[] stateSet, Drawable drawable) => States.Add(new KeyValuePair<int[], Drawable>(stateSet, drawable));
    }
}

namespace Android.Webkit
{
    public interface IWebResourceRequest
    {
        Net.Uri Url { get; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageFinished(WebView view, string url)
        {
        }

        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;

        [Obsolete("Called on Android 23 or lower.")]
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
    }

    /// <summary>Keeps the page it loads; its content height follows the length of the page.</summary>
    public class WebView : Views.ViewGroup
    {
        private WebViewClient client;

        public WebView(Context context) : base(context)
        {
        }

        public string Html { get; private set; }

        /// <summary>
        /// A made-up height: 400 characters give 20 + 400 / 40 = 30; Android measures the laid-out
        /// page.
        /// </summary>
        public int ContentHeight => Html == null ? 0 : 20 + Html.Length / 40;

        public void SetWebViewClient(WebViewClient client) => this.client = client;

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            Html = data;
            // OnPageFinished runs synchronously, before this returns, where Android calls it later
            // once the page has loaded.
            client?.OnPageFinished(this, baseUrl);
        }
    }
}

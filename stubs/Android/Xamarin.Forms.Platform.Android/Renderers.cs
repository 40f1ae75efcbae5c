// Stand-in for Xamarin.Forms.Platform.Android's renderers: the base classes that hand a renderer
// its element and the element's property changes, and the Android views of the stock renderers
// the app extends. Nothing is drawn.
using System;
using System.ComponentModel;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public interface IVisualElementRenderer : IRegisterable, IDisposable
    {
        VisualElement Element { get; }

        global::Android.Views.View View { get; }

        void SetElement(VisualElement element);
    }

    public class VisualElementRenderer<TElement> : ViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        public VisualElementRenderer(Context context) : base(context)
        {
        }

        public TElement Element { get; private set; }

        public ViewGroup ViewGroup => this;

        VisualElement IVisualElementRenderer.Element => Element;

        global::Android.Views.View IVisualElementRenderer.View => this;

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            if (oldElement != null)
                oldElement.PropertyChanged -= OnElementPropertyChanged;
            Element = (TElement)element;
            if (Element != null)
                Element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Element != null)
                Element.PropertyChanged -= OnElementPropertyChanged;
            base.Dispose(disposing);
        }
    }

    public class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : global::Android.Views.View
    {
        public ViewRenderer(Context context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            RemoveAllViews();
            AddView(control);
        }
    }

    public class ButtonRenderer : ViewRenderer<Button, global::Android.Widget.Button>
    {
        public ButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null)
                return;
            if (Control == null)
                SetNativeControl(new global::Android.Widget.Button(Context));
            // Only the button's text reaches the native button, here and on change; Xamarin.Forms'
            // ButtonRenderer also maps colors, font, padding and other properties.
            Control.Text = e.NewElement.Text;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Button.TextProperty.PropertyName)
                Control.Text = Element.Text;
        }
    }

    /// <summary>Loads the element's page into the web view after the current work, as the page loads in the background on a device.</summary>
    public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
    {
        public WebViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null)
                return;
            if (Control == null)
                SetNativeControl(new global::Android.Webkit.WebView(Context));
            Device.BeginInvokeOnMainThread(Load);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == WebView.SourceProperty.PropertyName)
                Device.BeginInvokeOnMainThread(Load);
        }

        private void Load()
        {
            // A URL source is passed as the base URL with no data, where Xamarin.Forms' renderer
            // calls LoadUrl with it.
            if (Element?.Source is HtmlWebViewSource html)
                Control.LoadDataWithBaseURL(html.BaseUrl, html.Html, "text/html", "UTF-8", null);
            else if (Element?.Source is UrlWebViewSource url)
                Control.LoadDataWithBaseURL(url.Url, null, "text/html", "UTF-8", null);
        }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color color) =>
            global::Android.Graphics.Color.Argb((int)(color.A * 255), (int)(color.R * 255), (int)(color.G * 255), (int)(color.B * 255));
    }

    public static class ContextExtensions
    {
        public static float ToPixels(this Context context, double dp) => (float)(dp * context.Resources.DisplayMetrics.Density);
    }

    public static class PlatformConfigurationExtensions
    {
        public static IPlatformElementConfiguration<PlatformConfiguration.Android, T> OnThisPlatform<T>(this T element)
            where T : Element, IElementConfiguration<T> => element.On<PlatformConfiguration.Android>();
    }

    public static class BottomNavigationViewUtils
    {
        /// <summary>
        /// Does nothing here; the library's version changes the bar's shift mode.
        /// </summary>
        public static void SetShiftMode(this BottomNavigationView bottomNavigationView, bool enableShiftMode, bool enableItemShiftMode)
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    /// <summary>Builds the bottom bar's views: one item a tab, each with its icon and title.</summary>
    public class TabbedPageRenderer : VisualElementRenderer<TabbedPage>
    {
        public TabbedPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);
            RemoveAllViews();
            if (e.NewElement == null)
                return;
            // Only the bottom bar is built, one item a tab holding an empty icon and the tab's
            // title; Xamarin.Forms' renderer also hosts each tab's page.
            var bar = new BottomNavigationView(Context);
            var strip = new ViewGroup(Context);
            foreach (var page in e.NewElement.Children)
            {
                var item = new ViewGroup(Context);
                item.AddView(new ImageView(Context));
                item.AddView(new TextView(Context) { Text = page.Title });
                strip.AddView(item);
            }
            bar.AddView(strip);
            AddView(bar);
        }
    }
}

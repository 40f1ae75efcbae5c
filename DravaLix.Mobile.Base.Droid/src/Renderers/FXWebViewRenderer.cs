/*
 * Android renderer for FXWebView that hides the web view's scrollbars and installs a client which
 * sets the element's height to the loaded content's height and stops every link from loading in
 * place, handing its URL to the element instead. The client holds the element only through a
 * WeakReference, so once the element is collected, the height update and URL handoff are skipped
 * without error. URLs reach the element on the main thread through FXWebView.OnNavigating.
 */
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using DravaLix.Mobile.Base.Droid.Renderers;
using DravaLix.Mobile.Presentation.Controls;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(FXWebView), typeof(FXWebViewRenderer))]
namespace DravaLix.Mobile.Base.Droid.Renderers
{
    public class FXWebViewRenderer :WebViewRenderer
    {
        public FXWebViewRenderer(Context context): base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement is FXWebView xamarinWebView)
            {
                // Setup runs only when the renderer receives its first element, not when one
                // element replaces another.
                if (e.OldElement == null)
                {
                    Control.VerticalScrollBarEnabled = false;
                    Control.HorizontalScrollBarEnabled = false;
                    Control.SetWebViewClient(new ExtendedWebViewClient(new WeakReference<FXWebView>(xamarinWebView)));
                }
            }
        }

        private class ExtendedWebViewClient : WebViewClient
        {
            private readonly WeakReference<FXWebView> fxWebView;

            public ExtendedWebViewClient(WeakReference<FXWebView> fxWebView)
            {
                this.fxWebView = fxWebView;
            }

            /// <summary>
            /// ContentHeight can still be 0 when the page reports finished, so this polls every 100
            /// ms, at most 10 times or about one second, then uses whatever height it has, which
            /// may still be 0.
            /// </summary>
            public override async void OnPageFinished(global::Android.Webkit.WebView view, string url)
            {
                if (fxWebView.TryGetTarget(out var xElement))
                {
                    // Wait until page is rendered and content height is set
                    int attemptsLeft = 10;
                    // The height is tested before attemptsLeft is decremented, so the counter
                    // drops only while the height is still 0.
                    while (view.ContentHeight == 0 && attemptsLeft-- > 0)
                        await Task.Delay(100);

                    xElement.HeightRequest = view.ContentHeight;
                }

                base.OnPageFinished(view, url);
            }

            /// <summary>
            /// Both overloads return true, so the web view never loads a link itself; the opposite
            /// SDK checks make only one overload hand on the URL on a given device, even if both
            /// are called.
            /// </summary>
            public override bool ShouldOverrideUrlLoading(global::Android.Webkit.WebView view, IWebResourceRequest request)
            {
                if ((int)global::Android.OS.Build.VERSION.SdkInt >= 24)
                {
                    // Android 24 and above
                    if (fxWebView.TryGetTarget(out var fxWebViewCall))
                    {
                        OpenBrowser(fxWebViewCall, request.Url.ToString());
                    }
                }

                // If return true, break hyper link open.
                return true;
            }

            [System.Obsolete("This will be called on Android 23 or lower.")]
            public override bool ShouldOverrideUrlLoading(global::Android.Webkit.WebView view, string url)
            {
                if ((int)global::Android.OS.Build.VERSION.SdkInt < 24)
                {
                    // Android 23 and below
                    if (fxWebView.TryGetTarget(out var fxWebViewCall))
                    {
                        OpenBrowser(fxWebViewCall, url);
                    }
                }

                // If return true, break hyper link open.
                return true;
            }

            /// <summary>
            /// The callback returns before the posted work runs, and the Uri is built inside that
            /// work, so a URL that cannot be parsed throws there and not in the client.
            /// </summary>
            private static void OpenBrowser(FXWebView fxWebView, string url)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await fxWebView.OnNavigating(new Uri(url));
                });
            }
        }

        /// <summary>
        /// Disable scroll as we are having 2 scroll views.
        /// </summary>
        private class DisableScrollListener : Java.Lang.Object, global::Android.Views.View.IOnTouchListener
        {
            public bool OnTouch(global::Android.Views.View v, MotionEvent e)
            {
                return e.Action == MotionEventActions.Move;
            }
        }
    }
}

/*
 * Hosts web content that fills its layout and hands navigation off to the device's browser.
 * OnNavigating logs the requested address and, unless it points to a local file, opens it through
 * the IBrowser service, so file addresses are left to this view.
 */
using System;
using System.Threading.Tasks;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework;
using DravaLix.Mobile.Framework.Enums;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Controls
{
    public class FXWebView : WebView
    {
        private readonly IBrowser iBrowser;
        private readonly ILogger iLogger;

        public EventHandler<EventArgs<Uri>> Navigating;

        /// <summary>
        /// Takes its browser and logger from the ServiceLocator, so both must be registered before
        /// this parameterless form is used.
        /// </summary>
        public FXWebView() : this(ServiceLocator.Resolve<IBrowser>(), ServiceLocator.Resolve<ILogger>())
        {
        }

        public FXWebView(IBrowser iBrowser, ILogger iLogger)
        {
            this.iBrowser = Guard.ArgumentNotNullAndReturn(iBrowser, nameof(iBrowser));
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));

            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.FillAndExpand;
        }

        public async Task OnNavigating(Uri uri)
        {
            iLogger.LogDebug(string.Format("Opening url: {0}", uri));

            if (!uri.IsFile)
            {
               await iBrowser.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
            }
        }
    }
}

/*
 * Unlike BaseContentPage, this class has no covered check: every OnAppearing reaches the view
 * model, even when the popup comes back from under another page. BindToViewModel binds the popup's
 * Title and Icon to the view model.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.ViewModels.Base;
using Rg.Plugins.Popup.Pages;

namespace DravaLix.Mobile.Presentation.Base
{
    /// <summary>
    /// A popup that tells its view model when it appears and disappears.
    /// </summary>
    public class BasePopupPage : PopupPage
    {
        protected readonly ILogger iLogger;

        public BasePopupPage(ILogger iLogger)
        {
            this.iLogger = iLogger;
            this.BindToViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The result is discarded, so appearing does not wait on the view model.
            _ = (BindingContext as BaseViewModel)?.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            (BindingContext as BaseViewModel)?.OnDisappearing();
        }
    }
}

using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Base
{
    /// <summary>
    /// A page whose title and icon come from its view model, and which tells the view model when
    /// it appears and disappears.
    /// </summary>
    public class BaseContentPage : ContentPage
    {
        protected readonly ILogger iLogger;

        public BaseContentPage()
        {
            this.BindToViewModel();
        }

        public BaseContentPage(ILogger iLogger) : this()
        {
            this.iLogger = iLogger;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _ = (BindingContext as BaseViewModel)?.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            (BindingContext as BaseViewModel)?.OnDisappearing();
        }
    }

    public static class ViewModelPageExtensions
    {
        /// <summary>
        /// Binds the page's title and icon to the view model's Title and Icon.
        /// </summary>
        public static void BindToViewModel(this Page page)
        {
            page.SetBinding(Page.TitleProperty, nameof(BaseViewModel.Title));
            page.SetBinding(Page.IconImageSourceProperty, nameof(BaseViewModel.Icon));
        }
    }
}

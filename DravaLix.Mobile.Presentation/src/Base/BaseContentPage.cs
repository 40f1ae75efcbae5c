using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Base
{
    /// <summary>
    /// A page whose title and icon come from its view model, and which tells the view model when
    /// it appears and disappears. A tab's page brought forward by its tab is told by its tabbed
    /// page; one that comes back from under another page is told here.
    /// </summary>
    public class BaseContentPage : ContentPage
    {
        protected readonly ILogger iLogger;
        private bool covered;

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
            if (covered || !(Parent is TabbedPage || Parent is NavigationPage navigation && navigation.RootPage == this && navigation.Parent is TabbedPage))
            {
                _ = (BindingContext as BaseViewModel)?.OnAppearing();
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            covered = IsCovered(this);
            (BindingContext as BaseViewModel)?.OnDisappearing();
        }

        /// <summary>
        /// Whether a page that disappears is still on its tab, so covered rather than left.
        /// </summary>
        internal static bool IsCovered(Element page)
        {
            for (Element child = page; child.Parent != null; child = child.Parent)
            {
                if (child.Parent is TabbedPage tabs && tabs.CurrentPage != child)
                {
                    return false;
                }
            }
            return true;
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

using DravaLix.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Base
{
    /// <summary>
    /// Tabs within a tab: while they are shown, the view model of the tab brought forward is told
    /// it appears. When they come into view, their view model tells its first tab.
    /// </summary>
    public class TabbedView : TabbedPage
    {
        private bool shown;

        public TabbedView()
        {
            this.BindToViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            shown = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            shown = false;
        }

        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();
            if (shown)
            {
                _ = (CurrentPage?.BindingContext as BaseViewModel)?.OnAppearing();
            }
        }
    }
}

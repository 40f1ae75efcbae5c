using System.Linq;
using DravaLix.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Base
{
    /// <summary>
    /// Tabs within a tab: while they are shown, the view model of the tab brought forward is told
    /// it appears. When they come into view by their own tab, their view model tells its first tab
    /// and the tab on show, if another, is told here; back from under another page, it tells itself.
    /// </summary>
    public class TabbedView : TabbedPage
    {
        private bool shown;
        private bool covered;

        public TabbedView()
        {
            this.BindToViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            shown = true;
            // Brought forward by its own tab, only the first tab is told by the view model.
            if (!covered && CurrentPage != Children.FirstOrDefault())
            {
                _ = (CurrentPage?.BindingContext as BaseViewModel)?.OnAppearing();
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            shown = false;
            covered = BaseContentPage.IsCovered(this);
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

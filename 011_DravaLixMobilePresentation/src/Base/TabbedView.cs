using DravaLix.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Base
{
    /// <summary>
    /// Tabs within a tab: the view model of the tab brought forward is told it appears.
    /// </summary>
    public class TabbedView : TabbedPage
    {
        public TabbedView()
        {
            this.BindToViewModel();
        }

        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();
            _ = (CurrentPage?.BindingContext as BaseViewModel)?.OnAppearing();
        }
    }
}

using DravaLix.Mobile.Presentation.Navigation.Strategies.Contracts;
using DravaLix.Mobile.Presentation.Views;
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Practices.Common.Standard.Utility;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Navigation.Strategies.Implementations
{
    /// <summary>
    /// There is a route strategy for each scenario that should be handled for a given view, or view change
    /// </summary>
    public class NewsDetailCarouselRouteStrategy : Base.StackRouteStrategyBase, INewsDetailCarouselRouteStrategy
    {
        #region Overrides of RouteStrategyBase

        public override bool IsMatch(Page page) => page is NewsDetailCarouselView;

        public override async Task GoBackAsync(Page page, object parameter = null)
        {
            // Does nothing unless the root is the main tab view.
            if (Application.Current.MainPage is MainTabView mainTab)
            {
                // Accesing to the current page (may be NewsListView or SettingsView)
                // and remove current page
                await mainTab.CurrentPage.Navigation.PopAsync();

                // The page passed in is the previous page, so the view model notified is the one
                // being returned to; a non-BaseViewModel context throws here.
                await (page.BindingContext as BaseViewModel).OnReturnFromView(parameter);
            }
        }

        #endregion
    }
}

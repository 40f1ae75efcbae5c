/*
 * Base for route strategies that push a page onto the navigation stack of the MainTabView's
 * selected tab. NavigateAsync pushes only when that tab is a NavigationView holding just its root
 * page. A tab of another type throws NotSupportedException, and a main page other than MainTabView
 * makes the call do nothing. GoBackAsync closes a popup or pops the page, then notifies the page's
 * view model. Both methods are virtual.
 */
using System.Linq;
using System.Threading.Tasks;
using DravaLix.Mobile.Presentation.Base;
using DravaLix.Mobile.Presentation.Navigation.Strategies.Contracts;
using DravaLix.Mobile.Presentation.Views;
using DravaLix.Mobile.ViewModels.Base;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Navigation.Strategies.Implementations.Base
{
    public abstract class StackRouteStrategyBase : IPageRouteStrategy
    {
        public abstract bool IsMatch(Page page);

        public virtual async Task NavigateAsync(Page page, object parameter)
        {
            if (Application.Current.MainPage is MainTabView mainTabView)
            {
                if (mainTabView.CurrentPage is NavigationView navigationView)
                {
                    // For example, a stack count of 1 (root only) allows the push, while a count
                    // of 2 skips it. By default, then, only one page can be pushed over a tab's
                    // root.
                    if (!HasChildPagesOnNavigationStack(mainTabView))
                    {
                        await navigationView.Navigation.PushAsync(page);
                    }
                }
                else
                {
                    throw new System.NotSupportedException($"Cannot perform the navigation to {page.GetType().Name}.");
                }
            }
        }

        /// <summary>
        /// The direct cast is only safe once the selected tab is known to be a NavigationView, as
        /// NavigateAsync checks first.
        /// </summary>
        protected virtual bool HasChildPagesOnNavigationStack(MainTabView mainTabView) => (mainTabView.CurrentPage as NavigationView).Navigation.NavigationStack.Count > 1;

        public virtual async Task GoBackAsync(Page page, object parameter = null)
        {
            if (Application.Current.MainPage is MainTabView mainTabView)
            {
                // Going back closes the popup open over the page, or else pops the page pushed on
                // the tab, before notifying the view model.
                if (PopupNavigation.Instance.PopupStack.Any())
                    await mainTabView.Navigation.PopPopupAsync();
                else
                    await mainTabView.CurrentPage.Navigation.PopAsync();
                // The page's BindingContext must be a BaseViewModel; otherwise the as-cast gives
                // null and this call throws NullReferenceException.
                await (page.BindingContext as BaseViewModel).OnReturnFromView(parameter);
            }
        }
    }
}

/*
 * Base for route strategies that show a page modally over the MainTabView; subclasses choose their
 * pages through IsMatch. NavigateAsync pushes only when the main page is a MainTabView with an
 * empty modal stack; otherwise it does nothing. GoBackAsync pops the top modal page, then tells
 * the returning view model through OnReturnFromView.
 */
using System.Threading.Tasks;
using DravaLix.Mobile.Presentation.Base;
using DravaLix.Mobile.Presentation.Navigation.Strategies.Contracts;
using DravaLix.Mobile.Presentation.Views;
using DravaLix.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Navigation.Strategies.Implementations.Base
{
    public abstract class ModalRouteStrategyBase : IPageRouteStrategy
    {
        public abstract bool IsMatch(Page page);

        public async Task NavigateAsync(Page page, object parameter)
        {
            if (Application.Current.MainPage is MainTabView mainTabView && !HasChildPageOnModalStack(mainTabView))
            {
                await mainTabView.Navigation.PushModalAsync(page);
            }
        }

        /// <summary>
        /// Override this to allow a modal page to open over another; by default any modal page
        /// already shown blocks the push.
        /// </summary>
        protected virtual bool HasChildPageOnModalStack(MainTabView mainTabView) => mainTabView.Navigation.ModalStack.Count > 0;

        public async Task GoBackAsync(Page page, object parameter)
        {
            if (Application.Current.MainPage is MainTabView mainTabView)
            {
                // This pops whatever modal page is on top; the page argument only selects which
                // view model is notified.
                await mainTabView.Navigation.PopModalAsync();

                BaseViewModel baseViewModel = null;

                // For a TabbedView, the view model of its selected tab is notified rather than
                // that of the tabbed page.
                if (page is TabbedView tabbedView)
                {
                    baseViewModel = tabbedView.CurrentPage.BindingContext as BaseViewModel;
                }
                else
                {
                    baseViewModel = page.BindingContext as BaseViewModel;
                }
                
                await baseViewModel?.OnReturnFromView(parameter);
            }
        }
    }
}

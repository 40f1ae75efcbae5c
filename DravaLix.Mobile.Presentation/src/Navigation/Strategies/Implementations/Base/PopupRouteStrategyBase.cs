/*
 * Base for route strategies that show a page as an Rg.Plugins.Popup popup over the MainTabView.
 * Going back is not supported and throws NotSupportedException.
 */
using System;
using System.Threading.Tasks;
using DravaLix.Mobile.Presentation.Navigation.Strategies.Contracts;
using DravaLix.Mobile.Presentation.Views;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Navigation.Strategies.Implementations.Base
{
    public abstract class PopupRouteStrategyBase : IPageRouteStrategy
    {
        public abstract bool IsMatch(Page page);

        public async Task NavigateAsync(Page page, object parameter)
        {
            // The as-cast gives null when the page is not a PopupPage, and that null is what
            // reaches PushPopupAsync.
            var popupPage = page as PopupPage;

            if (Application.Current.MainPage is MainTabView mainTabView)
            {
                await mainTabView.Navigation.PushPopupAsync(popupPage);
            }
        }

        public Task GoBackAsync(Page page, object parameter)
        {
            throw new NotSupportedException();
        }
    }
}

/*
 * Finds the page beneath the current one, looking only at the navigation stack of the selected tab
 * when the application's main page is a MainTabView.
 */
using Xamarin.Forms;
using DravaLix.Mobile.Presentation.Views;
using System.Linq;
using Rg.Plugins.Popup.Services;
using DravaLix.Mobile.Presentation.Base;

namespace Xamarin.Forms
{
	public static class PageExtension
	{

		/// <summary>
		/// Get previous page inside navigation stack from btn user click in masterdetail.
		/// </summary>
		/// <returns>The previous page.</returns>
		public static Page GetPreviousPage(this Page source)
		{
			// Stays null when source or its Navigation is null, the main page is not a
			// MainTabView, or the current tab is not a NavigationView.
			Page previousPage = null;
			if (source != null && source.Navigation != null)
			{
				MainTabView mainTabView = Application.Current.MainPage as MainTabView;
				if (mainTabView != null)
				{
					var baseView = mainTabView.CurrentPage as NavigationView;
					if (baseView != null)
					{
						var outerNavigationStack = baseView.Navigation.NavigationStack;
						// When a modal or popup is open, the top of the tab's own stack is the
						// page underneath it, so Last is returned.
						if (!baseView.Navigation.ModalStack.IsNullOrEmpty() || PopupNavigation.Instance.PopupStack.Any())
						{
                            previousPage = outerNavigationStack.Last();
                        }
						else if(!outerNavigationStack.IsNullOrEmpty() && outerNavigationStack.Count > 1)
						{
                            // Second from the top, e.g. a stack [A, B, C] gives index 1, page B; a
                            // single-page stack leaves null.
                            previousPage = outerNavigationStack[outerNavigationStack.Count - 2];
                        }
					}
				}
			}
			return previousPage;
		}
    }
}

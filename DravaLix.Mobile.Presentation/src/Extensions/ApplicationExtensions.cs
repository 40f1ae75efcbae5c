/*
 * Finds the page the user is looking at inside the selected tab of the app's MainTabView. The
 * topmost modal page wins, then the top of the navigation stack. It returns null when the main
 * page is not a MainTabView, the selected tab is not a NavigationView, or both stacks are empty.
 * Any exception is logged through the service locator and also yields null.
 */
using System;
using System.Linq;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Base;
using DravaLix.Mobile.Presentation.Views;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Extensions
{
    public static class ApplicationExtensions
    {
        /// <summary>
        /// Get the current page. If Navigation contains ModalPages return the page of Last in on the ModalPages.
        /// </summary>
        /// <returns>Current page</returns>
        public static Page GetCurrentPage(this Application application)
        {
            try
            {
                Page currentPage = null;

                if (application.MainPage is MainTabView mainTabView && mainTabView.CurrentPage is NavigationView navigationView)
                {
                    // The modal stack is checked first because modal pages cover the tab's
                    // navigation stack.
                    if (!navigationView.Navigation.ModalStack.IsNullOrEmpty())
                    {
                        currentPage = navigationView.Navigation.ModalStack.Last();
                    }
                    else if (!navigationView.Navigation.NavigationStack.IsNullOrEmpty())
                    {
                        currentPage = navigationView.Navigation.NavigationStack.Last();
                    }
                }

                return currentPage;
            }
            catch (Exception exception)
            {
                // The logger comes from ServiceLocator, so ILogger must be registered before this
                // runs.
                ServiceLocator.Resolve<ILogger>().LogError(exception);

                return default;
            }
        }
    }
}

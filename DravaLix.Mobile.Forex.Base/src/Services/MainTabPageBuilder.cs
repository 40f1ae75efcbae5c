/*
 * Builds the ordered list of top-level pages for the main tab container through the injected page
 * factory. The order is news and rates with navigation bars, then one tabbed calendar page holding
 * three calendar views, then settings.
 */
using DravaLix.Mobile.Presentation.Navigation;
using DravaLix.Mobile.Presentation.Navigation.Contracts;
using DravaLix.Mobile.ViewModels.ViewModels;
using DravaLix.Practices.Common.Standard.Utility;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DravaLix.Mobile.Forex.Base.Services
{
    public class MainTabPageBuilder : IMainTabPageBuilder
    {
        private readonly IFactoryPage iFactoryPage;
        public MainTabPageBuilder(IFactoryPage iFactoryPage)
        {
            this.iFactoryPage = Guard.ArgumentNotNullAndReturn(iFactoryPage, nameof(iFactoryPage));
        }

        public IEnumerable<Page> GetPagesToMainTab()
        {
            var listOfPages = new List<Page>
            {
                iFactoryPage.CreatePageWithNavigationBar<NewsListViewModel>(),
                iFactoryPage.CreatePageWithNavigationBar<RatesTableViewModel>()
            };

            var tabPages = new List<Page>
            {
                iFactoryPage.CreatePage<CalendarNowViewModel>(),
                iFactoryPage.CreatePage<CalendarTodayViewModel>(),
                iFactoryPage.CreatePage<CalendarThisWeekViewModel>()
            };
            // The three calendar pages become child tabs of a single page, so the returned list
            // holds four entries (2 + 1 + 1), not six.
            var page = iFactoryPage.CreatePageWithTabs<CalendarListViewModel>(tabPages);
            listOfPages.Add(WithAutomationId(page, "CalendarTabbedPage"));

            listOfPages.Add(iFactoryPage.CreatePageWithNavigationBar<SettingsViewModel>());

            return listOfPages;
        }

        /// <summary>
        /// Sets the id on the given page and returns that same page, so the call can sit directly
        /// inside the list's Add.
        /// </summary>
        private Page WithAutomationId(Page page, String automationId)
        {
            page.AutomationId = automationId;
            return page;
        }
    }
}

/*
 * Builds the pages for the main tab, namely news list, rates table and settings, each created
 * through the injected page factory's CreatePageWithNavigationBar.
 */
using DravaLix.Mobile.Presentation.Navigation;
using DravaLix.Mobile.Presentation.Navigation.Contracts;
using DravaLix.Mobile.ViewModels.ViewModels;
using DravaLix.Practices.Common.Standard.Utility;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DravaLix.Mobile.Cryptos.Base.Services
{
    public class MainTabPageBuilder : IMainTabPageBuilder
    {
        private readonly IFactoryPage iFactoryPage;

        public MainTabPageBuilder(IFactoryPage iFactoryPage)
        {
            // Guard checks the factory before it is stored for use by GetPagesToMainTab.
            this.iFactoryPage = Guard.ArgumentNotNullAndReturn(iFactoryPage, nameof(iFactoryPage));
        }

        public IEnumerable<Page> GetPagesToMainTab()
        {
            // Pages return in this order, and each call asks the factory again for all three.
            return new List<Page>
            {
                iFactoryPage.CreatePageWithNavigationBar<NewsListViewModel>(),
                iFactoryPage.CreatePageWithNavigationBar<RatesTableViewModel>(),
                iFactoryPage.CreatePageWithNavigationBar<SettingsViewModel>()
            };
        }
    }
}

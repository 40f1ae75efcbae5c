/*
 * Builds pages for view model types: a plain page, a tabbed page with the given tab pages, or a
 * page wrapped in a navigation bar, which can also wrap an existing page.
 */
namespace DravaLix.Mobile.Presentation.Navigation
{
	using System.Collections.Generic;
    using DravaLix.Mobile.ViewModels.Base;
    using Xamarin.Forms;

    public interface IFactoryPage
    {
        Page CreatePage<TViewModel>()
			where TViewModel : BaseViewModel;

		Page CreatePageWithTabs<TViewModel>(IEnumerable<Page> tabs)
			where TViewModel : TabbedBaseViewModel;

		Page CreatePageWithNavigationBar<TViewModel>()
			where TViewModel : BaseViewModel;

		Page CreatePageWithNavigationBar(Page page);
    }
}

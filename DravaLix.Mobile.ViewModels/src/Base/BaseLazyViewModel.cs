namespace DravaLix.Mobile.ViewModels.Base
{
    using DravaLix.Mobile.Framework.IoC;
    using DravaLix.Mobile.ViewModels.ViewModels;
    using System;
    using System.Threading.Tasks;
    /// <summary>
    /// Defers loading and screen tracking until this view model is the one actually shown, so
    /// hidden tabs do not fetch data early.
    /// </summary>
    public abstract class BaseLazyViewModel
        : BaseViewModel
    {
        /// <summary>
        /// Affects the view if the view model is the active viewmodel in the tab.
        /// Inside a navigation pile (i.e. NOT directly on a tab), this affects the first page in the NavigationPage.
        /// </summary>
        public override async Task OnAppearing()
        {
            var tab = ServiceLocator.Resolve<MainTabViewModel>();
            var tabbedViewModel = tab.CurrentViewModel as TabbedBaseViewModel;

            // Matches by type, not instance, for the tab's own view model; inside a tabbed view
            // model it matches this exact instance in TabModels.
            if (tab.CurrentViewModel?.GetType() == GetType() || tabbedViewModel != null && tabbedViewModel.TabModels.Contains(this))
            {
                await base.OnAppearing();
            }
        }
    }
}

/*
 * Holds the selected tab index and the current tab's view model for the main tabbed page, and lets
 * other code change the tab through IMainTabViewSelectedTab.
 */
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.Contracts;
using System.Threading.Tasks;

namespace DravaLix.Mobile.ViewModels.ViewModels
{
    public class MainTabViewModel : BaseViewModel, IMainTabViewSelectedTab
    {
        private int selectedTab;
        private BaseViewModel currentViewModel;
        public int SelectedTab
        {
            get => selectedTab;
            set => ChangePropertyValue(ref selectedTab, value);
        }

        public BaseViewModel CurrentViewModel
        {
            get => currentViewModel;
            set => ChangePropertyValue(ref currentViewModel, value);
        }

        public override Task<bool> InitializeDataAsync(object parameter)
        {
            // There is no data to load, so it completes at once with true.
            return Task.FromResult(true);
        }

        public void SetSelectedTab(int tabIndex)
        {
            // Goes through the property rather than the field, so ChangePropertyValue runs for the
            // new index.
            SelectedTab = tabIndex;
        }
    }
}

/*
 * Holds the selected tab as an int and offers a method to set it.
 */
namespace DravaLix.Mobile.ViewModels.Contracts
{
    public interface IMainTabViewSelectedTab
    {
        int SelectedTab { get; set; }

        void SetSelectedTab(int tabIndex); 
    }
}

/*
 * Navigation keyed by view model type. NavigateToAsync takes an optional parameter and an allowAds
 * flag that is true unless callers pass false.
 */
using System.Threading.Tasks;
using DravaLix.Mobile.ViewModels.Base;

namespace DravaLix.Mobile.ViewModels.Navigation
{
    public interface INavigationService
    {     
        Task InitializeAsync(object parameter = null);
        Task NavigateToAsync<TViewModel>(object parameter = null, bool allowAds = true) where TViewModel : BaseViewModel;
        Task GoBackAsync(object parameter = null);
        Task RemoveLastFromBackStackAsync();
    }
}

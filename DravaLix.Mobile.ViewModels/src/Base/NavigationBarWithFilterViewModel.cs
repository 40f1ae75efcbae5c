/*
 * Base for lazy view models with a filter button. OpenFiltersCommand, built in the constructor,
 * navigates to TFilterViewModel with the current FilterParameter.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using DravaLix.Mobile.ViewModels.Commands;
using DravaLix.Mobile.ViewModels.Navigation;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ViewModels.Base
{
    public abstract class NavigationBarWithFilterViewModel<TFilterViewModel> : BaseLazyViewModel
        where TFilterViewModel : BaseViewModel
    {
        #region Fields

        private readonly DelegateCommand openFiltersCommand;
        protected readonly INavigationService iNavigationService;

        /// <summary>
        /// Read each time the command runs, so subclasses can change it at any point; when it is
        /// null, null is passed as the parameter.
        /// </summary>
        protected object FilterParameter;

        #endregion

        #region Properties

        public ICommand OpenFiltersCommand => openFiltersCommand;

        #endregion

        #region ViewModel LifeCycle

        protected NavigationBarWithFilterViewModel(INavigationService iNavigationService)
        {
            this.iNavigationService = Guard.ArgumentNotNullAndReturn(iNavigationService, nameof(iNavigationService));

            openFiltersCommand = new DelegateCommand(
               async () => await OnFiltersTapped());            
        }

        private async Task OnFiltersTapped()
        {
            // Passes false for allowAds, which otherwise defaults to true.
            await iNavigationService.NavigateToAsync<TFilterViewModel>(FilterParameter, false);
        }
        #endregion
    }
}

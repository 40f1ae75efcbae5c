/*
 * View models call this to navigate. It picks the start page from the GDPR status, optionally
 * shows an ad, asks IFactoryPage for the page bound to a view model, and passes it to
 * IRouterService, which chooses the matching route strategy. Going back and trimming the back
 * stack both act on Application.Current.MainPage, which strategies may replace, so it is read on
 * each use. A missing view is logged and swallowed; a missing view model reaches the caller, and
 * InitializeAsync catches it.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.Enums;
using DravaLix.Mobile.Framework.Exceptions;
using DravaLix.Mobile.Presentation.Base;
using DravaLix.Mobile.Presentation.Extensions;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.Navigation;
using DravaLix.Mobile.ViewModels.ViewModels;
using DravaLix.Practices.Common.Standard.Utility;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Navigation
{
    public class NavigationService : INavigationService
    {
        #region Attributes
        
        readonly IFactoryPage iFactoryPage;
        readonly IRouterService iRouterService;
        readonly ILogger iLogger;
        readonly IAdService iAdService;
        readonly IGDPRLicenseService iGDPRLicenseService;
        #endregion

        #region Constructor
        
        public NavigationService(IFactoryPage iFactoryPage, IRouterService iRouterService, ILogger iLogger
            , IAdService iAdService, IGDPRLicenseService iGDPRLicenseService)
        {
            this.iFactoryPage = Guard.ArgumentNotNullAndReturn(iFactoryPage, nameof(iFactoryPage));
            this.iRouterService = Guard.ArgumentNotNullAndReturn(iRouterService, nameof(iRouterService));
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
            this.iAdService = Guard.ArgumentNotNullAndReturn(iAdService, nameof(iAdService));
            this.iGDPRLicenseService = Guard.ArgumentNotNullAndReturn(iGDPRLicenseService, nameof(iGDPRLicenseService));
        }

        #endregion

        #region Presentation Properties

        /// <summary>
        /// Read live from Application.Current so it reflects root swaps made by the main tab and
        /// terms strategies.
        /// </summary>
        private Page MainPage
        {
            get { return Application.Current.MainPage; }
        }

        #endregion

        #region Implementation of INavigationService

        /// <summary>
        /// Any GDPR status other than Accepted routes to the terms page without the parameter; only
        /// accepted users reach the main tabs, and they get the parameter. Ads are suppressed on
        /// both start routes. If the view model cannot be resolved, an empty page titled Error
        /// becomes the root so the app still shows something.
        /// </summary>
        public async Task InitializeAsync(object parameter = null)
        {
            var status = this.iGDPRLicenseService.Get();
            try
            {
                if (status != GDPRStatusType.Accepted)
                {
                    await NavigateToAsync<TermsConditionsViewModel>(allowAds: false);
                    return;
                }
                await NavigateToAsync<MainTabViewModel>(parameter, allowAds: false);
            }
            catch(ViewModelNotFoundException exception)
            {
                iLogger.LogError(exception);
                Application.Current.MainPage = new BaseContentPage { Title = "Error" };
           }            
        }

        public async Task NavigateToAsync<TViewModel>(object parameter = null, bool allowAds = true)
                where TViewModel : BaseViewModel
        {
            // allowAds defaults to true, so ShowAd runs before every navigation unless the caller
            // opts out.
            if (allowAds)
            {
                iAdService.ShowAd();
            }
            await InternalNavigateToAsync<TViewModel>(parameter);
        }

        public async Task GoBackAsync(object parameter = null)
        {
            await InternalGoBackAsync(parameter);
        }

        /// <summary>
        /// Removes the previous page from the backstack so it cannot be 'go back'
        /// </summary>
        public async Task RemoveLastFromBackStackAsync()
        {
            // Removes the page below the current one from MainPage's navigation stack; when there
            // is none, nothing changes and the task completes at once.
            var mainPage = MainPage;
            var previousPage = MainPage.GetPreviousPage();

            if (previousPage != null)
                mainPage.Navigation.RemovePage(previousPage);

            await Task.FromResult(0);
        }
        #endregion

        #region Implementation

        private async Task InternalNavigateToAsync<TViewModel>(object parameter = null)
            where TViewModel : BaseViewModel
        {
            try
            {
                // CreatePage runs outside the router, so its ViewModelNotFoundException escapes
                // this method, while a ViewNotFoundException is logged and the navigation silently
                // does nothing.
                var page = iFactoryPage.CreatePage<TViewModel>();
                this.iLogger.LogDebug($"Navigating to {typeof(TViewModel)}.");
                await iRouterService.NavigateAsync(page, parameter);
            }
            catch (ViewNotFoundException exception)
            {
                iLogger.LogError(exception);
            }
        }

        private async Task InternalGoBackAsync(object parameter = null)
        {
            try
            {
                // The router uses the page now shown to pick the strategy and the page to return
                // to.
                var page = Application.Current.GetCurrentPage();
                await iRouterService.GoBackAsync(page, parameter);
            }
            catch (ViewNotFoundException exception)
            {
                iLogger.LogError(exception);
            }
        }

        #endregion
    }
}

/*
 * Shows the terms and conditions and records the user's answer in the GDPR license service.
 * Agreeing stores Accepted and starts app navigation; disagreeing asks once more through an alert
 * whose buttons are Agree and QuitApp. Agree there takes the same path as the agree button, while
 * quitting stores Rejected, logs it and closes the application.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.Enums;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Mobile.ServiceLibrary.Services.Contracts;
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.Commands;
using DravaLix.Mobile.ViewModels.Navigation;
using DravaLix.Mobile.ViewModels.Services.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ViewModels.ViewModels
{
    public class TermsConditionsViewModel : BaseViewModel
    {
        #region Dependency injection properties

        private readonly ILogger iLogger;
        private readonly INavigationService iNavigationService;
        private readonly IAlertService iAlertService;
        private readonly IGDPRLicenseService iGDPRLicenseService;
        private readonly ICloseApplication iCloseApplication;

        #endregion

        #region Commands

        private DelegateCommand disagreeTappedCommand;
        public ICommand DisagreeTappedCommand => disagreeTappedCommand;

        private DelegateCommand agreeTappedCommand;
        public ICommand AgreeTappedCommand => agreeTappedCommand;

        #endregion

        public TermsConditionsViewModel(
            ILogger iLogger,
            INavigationService iNavigationService,
            IAlertService iAlertService,
            IGDPRLicenseService iGDPRLicenseService,
            ICloseApplication iCloseApplication)
        {
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
            this.iNavigationService = Guard.ArgumentNotNullAndReturn(iNavigationService, nameof(iNavigationService));
            this.iAlertService = Guard.ArgumentNotNullAndReturn(iAlertService, nameof(iAlertService));
            this.iGDPRLicenseService = Guard.ArgumentNotNullAndReturn(iGDPRLicenseService, nameof(iGDPRLicenseService));
            this.iCloseApplication = Guard.ArgumentNotNullAndReturn(iCloseApplication, nameof(iCloseApplication));

            InitializeProperties();
            InitializeCommands();
        }

        /// <summary>
        /// Nothing to load: the screen only needs its title and commands, which the constructor
        /// sets.
        /// </summary>
        public override Task<bool> InitializeDataAsync(object parameter = null)
        {
            return Task.FromResult(true);
        }

        #region Private methods

        private void InitializeProperties()
        {
            Title = AppResources.TermsAndConditionsTitle;
        }

        private void InitializeCommands()
        {
            disagreeTappedCommand = new DelegateCommand(async () => await OnDisagreeTapped());
            // OnAgreeTapped is synchronous, so it is passed to the command directly without an
            // async wrapper.
            agreeTappedCommand = new DelegateCommand(OnAgreeTapped);
        }

        private async Task OnDisagreeTapped()
        {
            // A second chance: true, from the Agree button, accepts, and the QuitApp button
            // rejects.
            var agreed = await iAlertService.ShowAsync(AppResources.AppName, AppResources.TermsConditionsPopupMessage, AppResources.Agree, AppResources.QuitApp);
            if (agreed)
            {
                // Reusing OnAgreeTapped keeps both ways of agreeing recording and navigating
                // alike.
                OnAgreeTapped();
            }
            else
            {
                // The rejection is stored first, so the status is saved before the application is
                // closed.
                iGDPRLicenseService.AddOrUpdate(GDPRStatusType.Rejected);
                iLogger.LogInfo("Terms and Conditions NOT accepted. Closing aplication...");
                iCloseApplication.Close();
            }
        }

        private void OnAgreeTapped()
        {
            // Acceptance is stored first, and then navigation is initialized to open the
            // application.
            iGDPRLicenseService.AddOrUpdate(GDPRStatusType.Accepted);
            iLogger.LogInfo("Terms and Conditions accepted. Opening application...");
            iNavigationService.InitializeAsync();
        }

        #endregion
    }
}

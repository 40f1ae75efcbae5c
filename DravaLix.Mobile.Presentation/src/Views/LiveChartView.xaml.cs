/*
 * Shows the live chart page in landscape by sending "ChangeToLandscape" through the injected
 * messaging service each time the page appears, and "ChangeToPortrait" when it disappears. Back
 * presses go through the popup service, which receives the base handling as a callback. The
 * parameterless constructor resolves all three services from the service locator and chains to the
 * injecting constructor.
 */
using System;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework;
using DravaLix.Mobile.Framework.Analytics;
using DravaLix.Mobile.Framework.Events;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Framework.Services.Contracts;
using DravaLix.Mobile.Presentation.Base;
using DravaLix.Practices.Common.Standard.Utility;
using Xamarin.Forms.Xaml;

namespace DravaLix.Mobile.Presentation.Views
{
    public partial class LiveChartView : BaseContentPage
    {
        private readonly IPopupUtilsService iPopupUtilsService;
        private readonly IMessaging iMessaging;

        public LiveChartView(IPopupUtilsService iPopupUtilsService, ILogger iLogger, IMessaging iMessaging) : base(iLogger)
        {
            // An exception from the guards or from InitializeComponent is logged rather than
            // thrown, so construction still completes.
            try
            {
                this.iPopupUtilsService = Guard.ArgumentNotNullAndReturn(iPopupUtilsService, nameof(iPopupUtilsService));
                this.iMessaging = Guard.ArgumentNotNullAndReturn(iMessaging, nameof(iMessaging));
                InitializeComponent();
            }
            catch (Exception ex)
            {
                iLogger.LogError(ex);
            }
        }

        public LiveChartView() : this(ServiceLocator.Resolve<IPopupUtilsService>(), ServiceLocator.Resolve<ILogger>(), ServiceLocator.Resolve<IMessaging>())
        {
        }

        protected override bool OnBackButtonPressed()
        {
            // The base handling is passed as a delegate instead of being called here, so the popup
            // service chooses whether it runs.
            return iPopupUtilsService.SendBackPressed(() => base.OnBackButtonPressed());
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            iMessaging.Send(this, "ChangeToLandscape");
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            iMessaging.Send(this, "ChangeToPortrait");
        }
    }
}

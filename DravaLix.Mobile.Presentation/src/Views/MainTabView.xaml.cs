/*
 * Keeps the tab page's view models in step with the selected tab. When the current page changes,
 * its binding context becomes the main tab view model's CurrentViewModel, receives OnAppearing,
 * and its type name is reported to analytics as the screen. A static callback, given the old and
 * new selected index, sends OnDisappearing to the view model of the tab that was left.
 */
using DravaLix.Logging.Abstractions.Standard;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DravaLix.Mobile.Presentation.Controls;
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Mobile.ViewModels.ViewModels;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Resources.Colors;
using DravaLix.Mobile.Framework.Analytics;

namespace DravaLix.Mobile.Presentation.Views
{
    public partial class MainTabView : BottomNavTabPage
    {
        public MainTabView(ILogger iLogger)
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                iLogger.LogError(ex);
            }
        }

        public MainTabView() : this(ServiceLocator.Resolve<ILogger>())
        {
        }

        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();

            var baseViewModel = CurrentPage?.BindingContext as BaseViewModel;
            var mainTab = BindingContext as MainTabViewModel;

            if (mainTab != null)
            {
                mainTab.CurrentViewModel = baseViewModel;
            }

            if (baseViewModel != null)
            {
                baseViewModel.OnAppearing();
            }

            // With no current page or no BaseViewModel binding context, screenName is null and is
            // still passed to TrackScreen.
            string screenName = baseViewModel?.GetType()?.Name;
            Analytics.Current.TrackScreen(screenName, true);
        }

        static void OnSelectedTabIndexChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Equal indices mean no tab was left, so no view model gets OnDisappearing.
            if (Equals(oldValue, newValue))
            {
                return;
            }

            // oldValue must be an int that is a valid index into Children, and that tab's binding
            // context must be a BaseViewModel, or the casts throw.
            var viewModel = (BaseViewModel)((MainTabView)bindable).Children[(int)oldValue].BindingContext;
            viewModel.OnDisappearing();
        }
    }
}

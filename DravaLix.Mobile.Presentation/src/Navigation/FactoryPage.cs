/*
 * Builds Xamarin.Forms pages for view model types from a type map that IFactoryPageBuilder
 * supplies once, at construction. CreatePage does the core work in this order: look up the page
 * type, create it with its parameterless constructor, add an optional badge binding, then set the
 * view model from ServiceLocator as the BindingContext. The navigation-bar and tabbed variants
 * call CreatePage and wrap its result in a NavigationView that shares the same BindingContext.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.Exceptions;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Base;
using DravaLix.Mobile.Presentation.Controls;
using DravaLix.Mobile.Presentation.Navigation.Contracts;
using DravaLix.Mobile.ViewModels.Base.Contracts;
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Practices.Common.Standard.Utility;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using BaseViewModel = DravaLix.Mobile.ViewModels.Base.BaseViewModel;
using LazyViewModel = DravaLix.Mobile.ViewModels.Base.BaseLazyViewModel;

namespace DravaLix.Mobile.Presentation.Navigation
{
    public class FactoryPage : IFactoryPage
    {
        #region Attributes

        /// <summary>
        /// Maps view model type to page type; taken from the builder in the constructor and only
        /// read afterwards.
        /// </summary>
        private readonly IDictionary<Type, Type> viewsByViewModelTypes;
        private readonly ILogger iLogger;
        private readonly IFactoryPageBuilder iFactoryPageBuilder;

        #endregion

        #region Constructor

        public FactoryPage(ILogger iLogger, IFactoryPageBuilder iFactoryPageBuilder)
        {
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));
            this.iFactoryPageBuilder = Guard.ArgumentNotNullAndReturn(iFactoryPageBuilder, nameof(iFactoryPageBuilder));
            viewsByViewModelTypes = this.iFactoryPageBuilder.GetPages();
        }

        #endregion
        
        /// <summary>
        /// Throws ViewNotFoundException when TViewModel has no entry in the map, and
        /// ViewModelNotFoundException when the locator returns null. The mapped page type needs a
        /// public parameterless constructor for Activator.CreateInstance.
        /// </summary>
        public Page CreatePage<TViewModel>()
                where TViewModel : BaseViewModel
        {
            var viewModelType = typeof(TViewModel);
            var viewType = GetPageTypeForViewModel(viewModelType);

            if (viewType == null)
            {
                throw new ViewNotFoundException($"Could not locate view type for {viewModelType}.");
            }

            var page = Activator.CreateInstance(viewType) as Page;
            // The badge binding is set before BindingContext; its Count path resolves against the
            // view model once BindingContext is assigned below.
            if (typeof(IHasBadge).IsAssignableFrom(typeof(TViewModel)))
            {
                page.SetBinding(Badge.BadgeTextProperty, nameof(IHasBadge.Count));
                iLogger.LogDebug($"Adding BadgeTextProperty binding.");
            }

            iLogger.LogDebug($"Created view {viewType.Name}.");
            
            var viewModel = ServiceLocator.Resolve(viewModelType);
            page.BindingContext = viewModel ?? throw new ViewModelNotFoundException($"Could not find an instance of {viewModelType.Name}.");
            iLogger.LogDebug($"Set BindingContext for {viewType.Name}.");
            return page;
        }

        /// <summary>
        /// The page mapped for TViewModel must be a TabbedView, because each tab is added to the
        /// NavigationView's root page cast to TabbedView. Tabs whose BindingContext is a
        /// BaseLazyViewModel are also recorded in the view model's TabModels; other tabs are shown
        /// but not tracked. ServiceLocator resolves TViewModel here and again inside CreatePage.
        /// </summary>
        public Page CreatePageWithTabs<TViewModel>(IEnumerable<Page> tabs)
            where TViewModel : TabbedBaseViewModel
        {
            var viewModel = ServiceLocator.Resolve<TViewModel>();
            var navigationView = CreatePageWithNavigationBar<TViewModel>() as NavigationView;
            foreach (var page in tabs)
            {
                ((navigationView.RootPage as TabbedView).Children as IList<Page>).Add(page);
                // TViewModel is always a TabbedBaseViewModel, so this test only skips tracking
                // when the locator returned null.
                if (viewModel is TabbedBaseViewModel tabbedViewModel)
                {
                    if (page.BindingContext is LazyViewModel lazyViewModel)
                    {
                        tabbedViewModel.TabModels.Add(lazyViewModel);
                    }
                }
            }

            return navigationView;
        }

        public Page CreatePageWithNavigationBar<TViewModel>()
            where TViewModel : BaseViewModel
        {
            var page = CreatePage<TViewModel>();
            // Copying BindingContext lets bindings on the wrapper resolve against the same view
            // model as the inner page.
            return new NavigationView(page) { BindingContext = page.BindingContext };
        }

        public Page CreatePageWithNavigationBar(Page page)
        {
            return new NavigationView(page) { BindingContext = page.BindingContext };
        }
        
        /// <summary>
        /// Exact-type lookup: a view model subclass without its own entry gets null, which
        /// CreatePage turns into ViewNotFoundException.
        /// </summary>
        private Type GetPageTypeForViewModel(Type viewModelType)
        {
            if (viewsByViewModelTypes.TryGetValue(viewModelType, out var type))
            {
                return type;
            }
            return null;
        }
    }
}

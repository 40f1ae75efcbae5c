/*
 * Routes navigation by page type: each injected strategy declares which pages it matches, and the
 * first match in a fixed list carries out the forward or back navigation. Before a forward
 * navigation, the page's view model receives the parameter through InitializeDataAsync, except
 * when the main tab strategy matches. Forward failures are logged and swallowed, so callers never
 * see them; back navigation has no such catch.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Presentation.Navigation.Strategies.Contracts;
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Practices.Common.Standard.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Navigation
{
    /// <summary>
    /// A MVVM friendly navigation service
    /// Seperates service from pure Xamarin page based navigation
    /// View Model does not need to know anything about the view just calls the navigation service
    /// </summary>
    public class RouterService : IRouterService
    {
        #region Attributes
        /// <summary>
        /// Holds the strategies in constructor order; lookup uses FirstOrDefault, so this order
        /// decides which strategy wins when two match the same page.
        /// </summary>
        readonly IEnumerable<IPageRouteStrategy> pageRouteStrategies;

        readonly ILogger iLogger;
        #endregion

        #region Constructor
        public RouterService(IMainTabRouteStrategy iMainTabRouteStrategy
            , IRatesTableRouteStrategy iRatesTableRouteStrategy
            , IRatesTableFilterRouteStrategy iRatesTableFilterRouteStrategy
            , ILiveChartRouteStrategy iLiveChartRouteStrategy
            , ICandlePeriodPickerRouteStrategy iCandlePeriodPickerRouteStrategy
            , INewsListRouteStrategy iNewsListRouteStrategy
            , INewsDetailCarouselRouteStrategy iNewsDetailCarouselRouteStrategy
            , INewsFilterRouteStrategy iNewsFilterRouteStrategy
            , ITermsConditionsRouteStrategy iTermsConditionsRouteStrategy
            , ICalendarDetailCarouselRouteStrategy iCalendarDetailCarouselRouteStrategy
            , ICalendarFilterRouteStrategy iCalendarFilterRouteStrategy
            , ILanguageSelectorRouteStrategy iLanguageSelectorRouteStrategy
            , ISettingsRouteStrategy iSettingsRouteStrategy
            , ILogger iLogger)
        {
            this.iLogger = Guard.ArgumentNotNullAndReturn(iLogger, nameof(iLogger));

            pageRouteStrategies = new List<IPageRouteStrategy>
            {
                Guard.ArgumentNotNullAndReturn(iMainTabRouteStrategy, nameof(iMainTabRouteStrategy)),
                Guard.ArgumentNotNullAndReturn(iRatesTableRouteStrategy, nameof(iRatesTableRouteStrategy)),
                Guard.ArgumentNotNullAndReturn(iRatesTableFilterRouteStrategy, nameof(iRatesTableFilterRouteStrategy)),
                Guard.ArgumentNotNullAndReturn(iLiveChartRouteStrategy, nameof(iLiveChartRouteStrategy)),
                Guard.ArgumentNotNullAndReturn(iCandlePeriodPickerRouteStrategy, nameof(iCandlePeriodPickerRouteStrategy)),
                Guard.ArgumentNotNullAndReturn(iNewsListRouteStrategy, nameof(iNewsListRouteStrategy)),
                Guard.ArgumentNotNullAndReturn(iNewsDetailCarouselRouteStrategy, nameof(iNewsDetailCarouselRouteStrategy)),
                Guard.ArgumentNotNullAndReturn(iNewsFilterRouteStrategy, nameof(iNewsFilterRouteStrategy)),
                Guard.ArgumentNotNullAndReturn(iTermsConditionsRouteStrategy, nameof(iTermsConditionsRouteStrategy)),
                Guard.ArgumentNotNullAndReturn(iCalendarDetailCarouselRouteStrategy, nameof(iCalendarDetailCarouselRouteStrategy)),
                Guard.ArgumentNotNullAndReturn(iCalendarFilterRouteStrategy, nameof(iCalendarFilterRouteStrategy)),
                Guard.ArgumentNotNullAndReturn(iLanguageSelectorRouteStrategy, nameof(iLanguageSelectorRouteStrategy)),
                Guard.ArgumentNotNullAndReturn(iSettingsRouteStrategy, nameof(iSettingsRouteStrategy))
            };
        }
        #endregion

        #region Implementation of IRouterService

        /// <summary>
        /// Example: for a NewsFilterView, the first seven strategies fail IsMatch and
        /// NewsFilterRouteStrategy matches; its view model's InitializeDataAsync gets the
        /// parameter, then the strategy navigates. When nothing matches, the call returns without
        /// navigating or logging.
        /// </summary>
        public async Task NavigateAsync(Page page, object parameter = null)
        {
            var pageRouteStrategy = pageRouteStrategies.FirstOrDefault(x =>
                x.IsMatch(page));

            if (pageRouteStrategy != null)
            {
                try
                {
                    // InitializeDataAsync is awaited before the strategy shows the page; pages
                    // routed by the main tab strategy skip this step.
                    if (!(pageRouteStrategy is IMainTabRouteStrategy))
                    {
                        await (page.BindingContext as BaseViewModel)?.InitializeDataAsync(parameter);
                    }
                    await pageRouteStrategy.NavigateAsync(page, parameter);
                }
                catch (Exception exception)
                {
                    // Any exception from initialization or from the strategy is only logged; the
                    // caller sees a completed task.
                    iLogger.LogError(exception);
                }
            }
        }

        /// <summary>
        /// Matching uses the page being left, not the destination, and the strategy receives the
        /// previous page. Nothing happens when no strategy matches, and exceptions here reach the
        /// caller.
        /// </summary>
        public async Task GoBackAsync(Page currentPage, object parameter = null)
        {
            var pageRouteStrategy = pageRouteStrategies.FirstOrDefault(x =>
                x.IsMatch(currentPage));

            if (pageRouteStrategy != null)
            {
                var previousPage = currentPage.GetPreviousPage();
                await pageRouteStrategy.GoBackAsync(previousPage, parameter);
            }
        }

        #endregion
    }
}

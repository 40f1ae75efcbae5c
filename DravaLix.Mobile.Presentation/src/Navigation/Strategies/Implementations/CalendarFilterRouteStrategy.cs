/*
 * Route strategy for CalendarFilterView pages; forward and back navigation are inherited unchanged
 * from ModalRouteStrategyBase, so only the page match is defined here.
 */
using DravaLix.Mobile.Presentation.Navigation.Strategies.Contracts;
using DravaLix.Mobile.Presentation.Views;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Navigation.Strategies.Implementations
{
    public class CalendarFilterRouteStrategy : Base.ModalRouteStrategyBase, ICalendarFilterRouteStrategy
    {
        #region Overrides of RouteStrategyBase

        public override bool IsMatch(Page page) => page is CalendarFilterView;

        #endregion
    }
}

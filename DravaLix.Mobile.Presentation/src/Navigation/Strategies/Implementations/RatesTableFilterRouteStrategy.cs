/*
 * Route strategy for RatesTableFilterView pages; forward and back navigation come unchanged from
 * ModalRouteStrategyBase, and the is test means subclasses of that view match as well.
 */
using DravaLix.Mobile.Presentation.Base;
using DravaLix.Mobile.Presentation.Navigation.Strategies.Contracts;
using DravaLix.Mobile.Presentation.Views;
using DravaLix.Practices.Common.Standard.Utility;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Navigation.Strategies.Implementations
{
    public class RatesTableFilterRouteStrategy : Base.ModalRouteStrategyBase, IRatesTableFilterRouteStrategy
    {
        #region Overrides of RouteStrategyBase

        public override bool IsMatch(Page page) => page is RatesTableFilterView;

        #endregion
    }
}

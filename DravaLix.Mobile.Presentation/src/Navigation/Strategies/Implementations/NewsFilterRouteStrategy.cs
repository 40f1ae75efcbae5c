/*
 * Route strategy for NewsFilterView pages and their subclasses; forward and back navigation are
 * inherited unchanged from ModalRouteStrategyBase.
 */
using DravaLix.Mobile.Presentation.Navigation.Strategies.Contracts;
using DravaLix.Mobile.Presentation.Views;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Navigation.Strategies.Implementations
{
    public class NewsFilterRouteStrategy : Base.ModalRouteStrategyBase, INewsFilterRouteStrategy
    {
        #region Overrides of RouteStrategyBase

        public override bool IsMatch(Page page) => page is NewsFilterView;

        #endregion
    }
}

using DravaLix.Mobile.Presentation.Navigation.Strategies.Contracts;
using DravaLix.Mobile.Presentation.Views;
using DravaLix.Mobile.ViewModels.Base;
using DravaLix.Practices.Common.Standard.Utility;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Navigation.Strategies.Implementations
{
    /// <summary>
    /// There is a route strategy for each scenario that should be handled for a given view, or view change
    /// </summary>
    public class LiveChartRouteStrategy : Base.StackRouteStrategyBase, ILiveChartRouteStrategy
    {
        #region Overrides of RouteStrategyBase

        public override bool IsMatch(Page page) => page is LiveChartView;

        #endregion
    }
}

using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Base;
using DravaLix.Mobile.Presentation.Navigation.Strategies.Contracts;
using DravaLix.Mobile.Presentation.Views;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Navigation.Strategies.Implementations
{
    /// <summary>
    /// There is a route strategy for each scenario that should be handled for a given view, or view change
    /// </summary>
    public class SettingsRouteStrategy : Base.StackRouteStrategyBase, ISettingsRouteStrategy
    {
        #region Overrides of RouteStrategyBase

        /// <summary>
        /// Both settings views share this stacked route.
        /// </summary>
        public override bool IsMatch(Page page) => page is SettingsView || page is SettingsCryptoView;

        #endregion
    }
}

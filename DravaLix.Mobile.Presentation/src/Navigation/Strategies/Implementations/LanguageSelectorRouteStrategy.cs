/*
 * Route strategy for LanguageSelectorView pages; it uses PopupRouteStrategyBase's navigation
 * unchanged and is excluded from code coverage. The is test also matches subclasses of that view.
 */
using DravaLix.Mobile.Presentation.Base;
using DravaLix.Mobile.Presentation.Navigation.Strategies.Contracts;
using DravaLix.Mobile.Presentation.Views;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Navigation.Strategies.Implementations
{
    [ExcludeFromCodeCoverage]
    public class LanguageSelectorRouteStrategy : Base.PopupRouteStrategyBase, ILanguageSelectorRouteStrategy
    {
        #region Overrides of RouteStrategyBase

        public override bool IsMatch(Page page) => page is LanguageSelectorView;

        #endregion
    }
}

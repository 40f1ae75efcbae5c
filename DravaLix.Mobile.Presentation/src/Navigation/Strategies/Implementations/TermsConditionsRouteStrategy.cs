/*
 * Route strategy for TermsConditionsView. It replaces the application root with a newly built
 * terms page wrapped in a navigation bar, then still passes the navigation itself to the stack
 * base class.
 */
using DravaLix.Mobile.Presentation.Navigation.Strategies.Contracts;
using DravaLix.Mobile.Presentation.Views;
using DravaLix.Mobile.ViewModels.ViewModels;
using DravaLix.Practices.Common.Standard.Utility;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Navigation.Strategies.Implementations
{
    /// <summary>
    /// There is a route strategy for each scenario that should be handled for a given view, or view change
    /// </summary>
    public class TermsConditionsRouteStrategy : Base.StackRouteStrategyBase, ITermsConditionsRouteStrategy
    {
        #region Attributes

        private readonly IFactoryPage iFactoryPage;

        #endregion

        #region Constructor
        public TermsConditionsRouteStrategy(IFactoryPage iFactoryPage)
        {
            this.iFactoryPage = Guard.ArgumentNotNullAndReturn(iFactoryPage, nameof(iFactoryPage));
        }
        #endregion

        #region Overrides of RouteStrategyBase

        public override bool IsMatch(Page page) => page is TermsConditionsView;

        /// <summary>
        /// The new root page comes from IFactoryPage and resolves its own view model through the
        /// factory; it is not the page argument. The page argument is what base.NavigateAsync
        /// receives, for matched and unmatched pages alike.
        /// </summary>
        public override Task NavigateAsync(Page page, object parameter)
        {
            if(page is TermsConditionsView termsConditionsView)
            {
                var pageTermsConditions = iFactoryPage.CreatePageWithNavigationBar<TermsConditionsViewModel>();
                Application.Current.MainPage = pageTermsConditions;
            }

            return base.NavigateAsync(page, parameter);
        }

        #endregion
    }
}

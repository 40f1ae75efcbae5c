/*
 * Route strategy for MainTabView. It fills the tab view with pages from IMainTabPageBuilder and
 * makes it the application's root page instead of pushing it on a stack. RouterService skips view
 * model data initialization when this strategy matches.
 */
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Navigation.Contracts;
using DravaLix.Mobile.Presentation.Navigation.Strategies.Contracts;
using DravaLix.Mobile.Presentation.Views;
using DravaLix.Practices.Common.Standard.Utility;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Navigation.Strategies.Implementations
{
    /// <summary>
    /// There is a route strategy for each scenario that should be handled for a given view, or view change
    /// </summary>
    public class MainTabRouteStrategy : Base.StackRouteStrategyBase, IMainTabRouteStrategy
    {
        #region Attributes

        private readonly IMainTabPageBuilder iMainTabPageBuilder;

        #endregion

        #region Constructor
        public MainTabRouteStrategy(IMainTabPageBuilder iMainTabPageBuilder)
        {
            this.iMainTabPageBuilder = Guard.ArgumentNotNullAndReturn(iMainTabPageBuilder, nameof(iMainTabPageBuilder));
        }

        /// <summary>
        /// This form resolves the builder from ServiceLocator, so IMainTabPageBuilder must be
        /// registered there before it runs.
        /// </summary>
        public MainTabRouteStrategy() : this(ServiceLocator.Resolve<IMainTabPageBuilder>())
        {
                
        }
        #endregion

        #region Overrides of RouteStrategyBase

        public override bool IsMatch(Page page) => page is MainTabView;

        /// <summary>
        /// Pages are appended to the existing Children, so any tabs the view already has stay ahead
        /// of them. Any other page type is ignored, and the base class navigation is never called.
        /// </summary>
        public override async Task NavigateAsync(Page page, object parameter)
        {
            var tabbedView = page as MainTabView;

            if (tabbedView != null)
            {
                foreach (var nextPage in iMainTabPageBuilder.GetPagesToMainTab())
                {
                    tabbedView.Children.Add(nextPage);
                }

                Application.Current.MainPage = tabbedView;
                
                await Task.CompletedTask;
            }
        }

        #endregion
    }
}

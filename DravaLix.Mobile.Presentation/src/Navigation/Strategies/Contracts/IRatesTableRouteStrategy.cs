/*
 * Declares nothing beyond what IPageRouteStrategy already requires of implementers.
 */
namespace DravaLix.Mobile.Presentation.Navigation.Strategies.Contracts
{
    public interface IRatesTableRouteStrategy : IPageRouteStrategy
    {
    }
}

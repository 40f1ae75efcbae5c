/*
 * Adds no members; it only gives IPageRouteStrategy a type of its own.
 */
namespace DravaLix.Mobile.Presentation.Navigation.Strategies.Contracts
{
    public interface INewsDetailCarouselRouteStrategy : IPageRouteStrategy
    {
    }
}

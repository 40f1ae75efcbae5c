/*
 * Route handler contract: IsMatch selects the handler for a page, which it then navigates to or
 * back from.
 */
namespace DravaLix.Mobile.Presentation.Navigation.Strategies.Contracts
{
    using System.Threading.Tasks;
    using Xamarin.Forms;

    public interface IPageRouteStrategy
    {
        bool IsMatch(Page page);

		Task NavigateAsync(Page page, object parameter = null);

        Task GoBackAsync(Page page, object parameter = null);
    }
}

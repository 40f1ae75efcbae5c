/*
 * Navigation contract: moves to a page or back from the current one, with an optional parameter.
 */
namespace DravaLix.Mobile.Presentation.Navigation
{
    using System.Threading.Tasks;
    using DravaLix.Mobile.ViewModels.Base;
    using Xamarin.Forms;

    public interface IRouterService
    {
		Task NavigateAsync(Page page, object parameter = null);

		Task GoBackAsync(Page currentPage, object parameter = null);
    }
}

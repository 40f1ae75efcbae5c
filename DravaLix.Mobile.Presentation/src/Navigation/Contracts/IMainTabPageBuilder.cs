/*
 * Supplies the pages to be shown as tabs of the main tab page.
 */
namespace DravaLix.Mobile.Presentation.Navigation.Contracts
{
    using System.Collections.Generic;
    using Xamarin.Forms;

    public interface IMainTabPageBuilder
    {
        IEnumerable<Page> GetPagesToMainTab();
    }
}

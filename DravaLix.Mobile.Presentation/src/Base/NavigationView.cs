using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Base
{
    /// <summary>
    /// A page with its navigation bar; as a main tab, its title and icon come from the view model.
    /// </summary>
    public class NavigationView : NavigationPage
    {
        public NavigationView(Page root) : base(root)
        {
            this.BindToViewModel();
        }
    }
}

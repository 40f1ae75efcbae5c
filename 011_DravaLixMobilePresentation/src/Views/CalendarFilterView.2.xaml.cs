using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DravaLix.Mobile.Presentation.Resources.Colors;
using DravaLix.Mobile.Presentation.Base;
using DravaLix.Mobile.Presentation.Controls;

namespace DravaLix.Mobile.Presentation.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarFilterView : BaseContentPage
    {
        /// <summary>
        /// Page for filtering the economic calendar by impact and country; all behaviour comes from
        /// bindings in the XAML.
        /// </summary>
        public CalendarFilterView()
        {
            // Must run first so the XAML-named elements and bindings exist before use.
            InitializeComponent();
        }
    }
}

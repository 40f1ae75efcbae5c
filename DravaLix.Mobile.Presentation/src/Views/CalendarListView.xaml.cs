/*
 * Code-behind for a tabbed page whose layout lives in XAML compiled at build time; construction
 * only loads that markup.
 */
namespace DravaLix.Mobile.Presentation.Views
{
    using DravaLix.Mobile.Constants;
    using DravaLix.Mobile.Presentation.Base;
    using DravaLix.Mobile.Presentation.Converters;
    using DravaLix.Mobile.Presentation.Resources.Enums;
    using DravaLix.Mobile.ViewModels.Base;
    using Xamarin.Forms;

    using Xamarin.Forms.Xaml;
    using Xamarin.Forms.Xaml.Internals;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarListView : TabbedView
    {
        public CalendarListView()
        {
            // Builds the controls declared in the paired XAML; named elements stay null until this
            // call, so later constructor code must follow it.
            InitializeComponent();
        }
    }
}

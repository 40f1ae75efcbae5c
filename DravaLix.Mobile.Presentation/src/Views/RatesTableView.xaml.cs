using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using Xamarin.Forms.Xaml;

namespace DravaLix.Mobile.Presentation.Views
{
    /// <summary>
    /// Used to define the view that shows the rates table.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RatesTableView : DravaLix.Mobile.Presentation.Base.BaseContentPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:DravaLix.Mobile.Presentation.Views.RatesTableView"/> class.
        /// </summary>
        public RatesTableView(ILogger iLogger) : base(iLogger)
        {
            // Any exception from loading the XAML is logged and swallowed, so the page is still
            // constructed, possibly with missing or partly built visual elements, rather than
            // failing navigation.
            try
            {
                //Initialize this instance by loading all visual elements
                InitializeComponent();
            }
            catch (System.Exception ex)
            {
                // Uses the constructor argument rather than a base-class member.
                iLogger.LogError(ex);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DravaLix.Mobile.Presentation.Views.RatesTableView"/> class.
        /// </summary>
        public RatesTableView() : this(ServiceLocator.Resolve<ILogger>())
        {}
    }
}

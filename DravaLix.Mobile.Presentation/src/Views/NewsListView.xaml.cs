/*
 * Builds a compiled-XAML view whose constructor loads the markup and logs any load failure instead
 * of throwing; the parameterless constructor gets its logger from the service locator and chains
 * to the logging constructor.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DravaLix.Mobile.Presentation.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsListView
    {
        public NewsListView(ILogger iLogger) : base(iLogger)
        {
            try
            {
                InitializeComponent();
            }
            catch (System.Exception ex)
            {
                // The exception is swallowed after logging, so construction still succeeds and
                // callers receive a view whose markup may be only partly loaded.
                iLogger.LogError(ex);
            }
        }

        public NewsListView() : this(ServiceLocator.Resolve<ILogger>())
        {
        }

        void ToolbarItem_Clicked()
        {
        }
    }
}

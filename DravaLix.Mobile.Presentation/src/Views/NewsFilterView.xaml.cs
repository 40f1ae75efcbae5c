/*
 * Builds a Xamarin.Forms page from its compiled XAML; a load failure is logged and swallowed, so
 * construction still finishes. The parameterless constructor takes its logger from the service
 * locator.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Base;
using DravaLix.Practices.Common.Standard.Utility;
using Xamarin.Forms.Xaml;

namespace DravaLix.Mobile.Presentation.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsFilterView : BaseContentPage
    {
        public NewsFilterView(ILogger iLogger) : base(iLogger)
        {
            Guard.ArgumentNotNull(iLogger, nameof(iLogger));

            try
            {
                InitializeComponent();
            }
            catch (System.Exception ex)
            {
                // The exception is not rethrown, so the page may exist without its XAML content.
                iLogger.LogError(ex, "Error creating NewsFilterView");
            }
        }

        /// <summary>
        /// An ILogger must already be registered with ServiceLocator before this constructor runs.
        /// </summary>
        public NewsFilterView() : this(ServiceLocator.Resolve<ILogger>())
        {

        }
    }
}

/*
 * Page whose constructor logs, instead of throwing, any error from loading its compiled XAML.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Base;
using Xamarin.Forms.Xaml;

namespace DravaLix.Mobile.Presentation.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarDetailCarouselView : BaseContentPage
    {
        /// <summary>
        /// Without an argument, the logger comes from the service locator.
        /// </summary>
        public CalendarDetailCarouselView() : this(ServiceLocator.Resolve<ILogger>())
        {
        }

        public CalendarDetailCarouselView(ILogger iLogger) : base(iLogger)
        {
            try
            {
                InitializeComponent();
            }
            catch (System.Exception ex)
            {
                // Not rethrown, so the page is still constructed.
                iLogger.LogError(ex);
            }
        }
    }
}

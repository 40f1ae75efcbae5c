/*
 * Code-behind for a XAML-compiled page that builds its layout, takes a logger as an argument or
 * from the service locator, and logs layout failures instead of throwing.
 */
using System;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DravaLix.Mobile.Presentation.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarView : BaseContentPage
    {
        /// <summary>
        /// Delegates to the logger constructor with a resolved logger.
        /// </summary>
        public CalendarView() : this(ServiceLocator.Resolve<ILogger>()) { }

        public CalendarView(ILogger iLogger) : base(iLogger)
            {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so construction still finishes even if the layout
                // failed to load.
                iLogger.LogError(ex);
            }
        }
    }
}

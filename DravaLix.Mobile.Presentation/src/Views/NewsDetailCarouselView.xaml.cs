/*
 * Builds a page from its XAML markup, taking a logger passed in or resolved from the service
 * locator, and logging instead of rethrowing any failure while loading that markup.
 */
using CarouselView.FormsPlugin.Abstractions;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Base;
using DravaLix.Mobile.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DravaLix.Mobile.Presentation.Views
{
    /// <summary>
    /// News detail carousel view.
    /// </summary>
    public partial class NewsDetailCarouselView : BaseContentPage
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public NewsDetailCarouselView() : this(ServiceLocator.Resolve<ILogger>()) { }

        /// <summary>
        /// Constructor that receives an iLogger instance.
        /// </summary>
        public NewsDetailCarouselView(ILogger iLogger) : base(iLogger)
        {
            // A markup load failure is caught so the constructor still returns normally.
            try
            {
                InitializeComponent();
            }
            catch (Exception exception)
            {
                // Logs through the constructor argument, which is the service locator's logger
                // when the default constructor is used.
                iLogger.LogError(exception);
            }
        }
    }
}

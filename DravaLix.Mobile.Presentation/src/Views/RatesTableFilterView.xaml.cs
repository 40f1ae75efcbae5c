/*
 * Builds a compiled XAML page whose markup loading logs errors instead of throwing, taking its
 * logger from the service locator when created without arguments.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Base;
using DravaLix.Practices.Common.Standard.Utility;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DravaLix.Mobile.Presentation.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RatesTableFilterView : BaseContentPage
    {
        RatesTableFilterView(ILogger iLogger) : base(iLogger)
        {
            Guard.ArgumentNotNull(iLogger, nameof(iLogger));
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so construction still completes even when
                // the markup fails to load.
                iLogger.LogError(ex, "Error loading RatesTableFilterView");
            }
        }

        /// <summary>
        /// Delegates to the private constructor with a logger resolved from ServiceLocator.
        /// </summary>
        public RatesTableFilterView() : this(ServiceLocator.Resolve<ILogger>())
        {
        }
    }
}

/*
 * Popup page that loads its XAML layout on construction and logs any exception from that load
 * instead of letting it escape.
 */
using System;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Base;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Views
{
    public partial class LanguageSelectorView : BasePopupPage
    {
        public LanguageSelectorView(ILogger iLogger) : base(iLogger)
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception exc)
            {
                iLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Resolves the logger from the service locator, so an ILogger must be registered before
        /// this constructor runs.
        /// </summary>
        public LanguageSelectorView() : this(ServiceLocator.Resolve<ILogger>())
        {
            // Invoke the overloaded constructor
        }
    }
}

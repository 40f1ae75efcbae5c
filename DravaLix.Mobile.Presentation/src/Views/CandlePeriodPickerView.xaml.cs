/*
 * Popup page code-behind that loads its XAML layout, logging rather than throwing any load
 * failure, and can be built without arguments via the service locator.
 */
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Base;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DravaLix.Mobile.Presentation.Views
{
    public partial class CandlePeriodPickerView : BasePopupPage
    {
        #region Custom Constructor

        public CandlePeriodPickerView(ILogger iLogger) : base(iLogger)
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // The exception is swallowed after logging, so the page still exists but may lack
                // some or all of its layout.
                iLogger.LogError(ex);
            }
        }

        #endregion

        #region Default Constructor

        /// <summary>
        /// Needs an ILogger registered with ServiceLocator before this runs.
        /// </summary>
        public CandlePeriodPickerView() : this(ServiceLocator.Resolve<ILogger>()) { }

        #endregion
    }
}

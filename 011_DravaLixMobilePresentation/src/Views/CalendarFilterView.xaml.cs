#region Using Directives

using System;

using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace DravaLix.Mobile.Presentation.Views
{
    [XamlFilePath("Views/CalendarFilterView.xaml")]
    public partial class CalendarFilterView : BaseContentPage
    {
        CalendarFilterView(ILogger iLogger) : base(iLogger)
        {
            try
            {
                // A XAML parse or load failure is logged instead of thrown, so the page still gets
                // built but may be missing some or all of its controls.
                InitializeComponent();
            }
            catch (Exception ex)
            {
                iLogger.LogError(ex, "Error loading CalendarFilterView");
            }
        }
        /// <summary>
        /// The parameterless constructor resolves the logger through the service locator.
        /// </summary>
        public CalendarFilterView() : this(ServiceLocator.Resolve<ILogger>())
        {
        }
    }
}

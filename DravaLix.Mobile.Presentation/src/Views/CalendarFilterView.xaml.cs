/*
 * Builds a Xamarin.Forms page whose country list rows are created in code. Each row shows a flag
 * icon, taken from the item's Code through a looked-up converter, and a checkbox bound to the
 * item's IsSelected. Tapping the checkbox runs FlagTappedCommand from the root view's binding
 * context. Setup failures are logged rather than thrown.
 */
#region Using Directives

using System;

using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Base;
using DravaLix.Mobile.Presentation.Resources.Colors;
using DravaLix.Mobile.Presentation.Resources.Images;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CheckBox = DravaLix.Mobile.Presentation.Controls.CheckBox;

#endregion

namespace DravaLix.Mobile.Presentation.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarFilterView : BaseContentPage
    {
        CalendarFilterView(ILogger iLogger) : base(iLogger)
        {
            try
            {
                InitializeComponent();
                // InitializeComponent must run first, because CountriesView and RootView are
                // created by the XAML and are null before it runs.
                CountriesView.ItemTemplate = CreateCountryItemTemplate();
            }
            catch (Exception ex)
            {
                iLogger.LogError(ex, "Error loading CalendarFilterView");
            }
        }

        /// <summary>
        /// Lets the page be created without arguments by taking the logger from the service
        /// locator.
        /// </summary>
        public CalendarFilterView() : this(ServiceLocator.Resolve<ILogger>())
        {
        }

        private DataTemplate CreateCountryItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var layout = new StackLayout { Orientation = StackOrientation.Horizontal };

                var flag = new Controls.Icon { WidthRequest = 40d, HeightRequest = 36d };
                // If FindConverter returns null, the binding has no converter and passes the raw
                // Code through.
                flag.SetBinding(Controls.Icon.ResourceIdProperty, new Binding("Code", converter: FindConverter("CountryCodeToImage"), converterParameter: "DravaLix.Mobile.Presentation.Resources.Images.Icons.{0}"));
                layout.Children.Add(flag);

                var checkBox = new CheckBox { WidthRequest = 20d, HeightRequest = 20d };
                checkBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsSelected"));
                // The row's binding context is the country item, so the command is read from
                // RootView's context instead. Binding "." passes the whole item as the parameter.
                checkBox.SetBinding(CheckBox.CommandProperty, new Binding("BindingContext.FlagTappedCommand", source: RootView));
                checkBox.SetBinding(CheckBox.CommandParameterProperty, new Binding("."));
                // A fixed source with path "." acts as a constant value for each checkbox.
                checkBox.SetBinding(CheckBox.CheckedImageSourceProperty, new Binding(".", source: ImageResources.Checked));
                checkBox.SetBinding(CheckBox.CheckedColorProperty, new Binding(".", source: ColorResources.Green));
                checkBox.SetBinding(CheckBox.UncheckedImageSourceProperty, new Binding(".", source: ImageResources.Unchecked));
                checkBox.SetBinding(CheckBox.UncheckedColorProperty, new Binding(".", source: ColorResources.LightGray));
                layout.Children.Add(checkBox);

                return layout;
            });
        }

        /// <summary>
        /// Page resources are checked before application resources. If the page has the key but its
        /// value is not an IValueConverter, the result is null and application resources are not
        /// checked.
        /// </summary>
        private IValueConverter FindConverter(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                return value as IValueConverter;
            }

            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as IValueConverter;
            }

            return null;
        }
    }
}

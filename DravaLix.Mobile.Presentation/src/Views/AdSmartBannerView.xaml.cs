/*
 * A Xamarin.Forms view that holds two bindable settings, an ad unit string and a flag for
 * collapsing when loading fails. The shown code only stores and returns these values through the
 * bindable property system; nothing here loads or shows an ad.
 */
using DravaLix.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Views
{
    public partial class AdSmartBannerView : View
    {

        /// <summary>
        /// Defaults to an empty string, so AdUnit reads as empty rather than null until something
        /// sets it.
        /// </summary>
        public static readonly BindableProperty AdUnitProperty =
            BindableProperty.Create(
                propertyName: "AdUnit",
                returnType: typeof(string),
                declaringType: typeof(AdSmartBannerView),
                defaultValue: string.Empty);
        public string AdUnit
        {
            get { return (string)GetValue(AdUnitProperty); }
            set { SetValue(AdUnitProperty, value); }
        }

        /// <summary>
        /// Defaults to true, so collapsing stays on unless a binding or setter turns it off.
        /// </summary>
        public static readonly BindableProperty AdCollapseOnFailedLoadProperty =
            BindableProperty.Create(
                propertyName: "AdCollapseOnFailedLoad",
                returnType: typeof(bool),
                declaringType: typeof(AdSmartBannerView),
                defaultValue: true);
        public bool AdCollapseOnFailedLoad
        {
            get { return (bool)GetValue(AdCollapseOnFailedLoadProperty); }
            set { SetValue(AdCollapseOnFailedLoadProperty, value); }
        }

        public AdSmartBannerView()
        {
        }

    }
}

/*
 * Declares attached bindable properties through which any BindableObject can carry a badge's text,
 * background colour, text colour and margin. Each value is stored on the target object and is read
 * or written through its static Get/Set pair, which is the accessor form XAML uses for attached
 * properties. No drawing happens here.
 */
using DravaLix.Mobile.Presentation.Resources.Colors;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DravaLix.Mobile.Presentation.Controls
{
    /// <summary>
    /// Preserve with AllMembers keeps all members of the type from being removed by the Xamarin
    /// linker.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class Badge
    {
        /// <summary>
        /// The default is null, so a view with no text set reports no badge text.
        /// </summary>
        public static BindableProperty BadgeTextProperty =
            BindableProperty.CreateAttached("BadgeText", typeof(string), typeof(Badge),
                null);

        public static string GetBadgeText(BindableObject view)
        {
            return (string)view.GetValue(BadgeTextProperty);
        }

        public static void SetBadgeText(BindableObject view, string value)
        {
            view.SetValue(BadgeTextProperty, value);
        }

        public static BindableProperty BadgeColorProperty =
            BindableProperty.CreateAttached("BadgeColor", typeof(Color), typeof(Badge),
                Color.FromHex(ColorResources.HighlightColor));

        public static Color GetBadgeColor(BindableObject view)
        {
            return (Color)view.GetValue(BadgeColorProperty);
        }

        public static void SetBadgeColor(BindableObject view, Color value)
        {
            view.SetValue(BadgeColorProperty, value);
        }

        public static BindableProperty BadgeTextColorProperty =
            BindableProperty.CreateAttached("BadgeTextColor", typeof(Color), typeof(Badge),
                Color.FromHex(ColorResources.MenuBackgroundColor));

        public static Color GetBadgeTextColor(BindableObject view)
        {
            return (Color)view.GetValue(BadgeTextColorProperty);
        }

        public static void SetBadgeTextColor(BindableObject view, Color value)
        {
            view.SetValue(BadgeTextColorProperty, value);
        }

        /// <summary>
        /// The default comes from DefaultMargins, which is read once when the static field is
        /// initialised, so the platform check runs when the type loads and not for each view.
        /// </summary>
        public static BindableProperty BadgeMarginProperty =
            BindableProperty.CreateAttached("BadgeMargin", typeof(Thickness), typeof(Badge),
                DefaultMargins);

        public static Thickness GetBadgeMargin(BindableObject view)
        {
            return (Thickness)view.GetValue(BadgeMarginProperty);
        }

        public static void SetBadgeMargin(BindableObject view, Thickness value)
        {
            view.SetValue(BadgeMarginProperty, value);
        }

        public static Thickness DefaultMargins
        {
            get
            {
                // On Android the default is Thickness(-10, -5), which gives -10 on the left and
                // right and -5 on the top and bottom; every other platform gets zero on all sides.
                if (Device.RuntimePlatform == Device.Android)
                    return new Thickness(-10, -5);
                return new Thickness(0);
            }
        }
    }
}

using DravaLix.Mobile.Framework.Extensions;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Controls
{
    /// <summary>
    /// Represents a clickable button that, when clicked, raises the <see cref="E:Clicked" /> event when created programmatically or when TemplatedParent is a <see cref="ContentPresenter" /> or when the ControlTemplate contains a <see cref="ContentPresenter" /> with a TargetName that matches the Button's part name.
    /// </summary>
    public class FXButton : Button
    {
        /// <summary>
        /// Sum of the radius for each corner of the button. Must be set as Uniform% or UniformRem%
        /// </summary>
        public RoundingRadius RoundingRadius
        {
            get { return (RoundingRadius)GetValue(RoundingRadiusProperty); }
            set { SetValue(RoundingRadiusProperty, value); }
        }

        /// <summary>
        /// Default corner rounding is RoundingRadius(3); the value is stored and returned
        /// unchanged, so callers supply the full sum of corner radii.
        /// </summary>
        public static readonly BindableProperty RoundingRadiusProperty = BindableProperty.Create(propertyName: "RoundingRadius", returnType: typeof(RoundingRadius), declaringType: typeof(FXButton), defaultValue: new RoundingRadius(3));

        /// <summary>
        /// Background color. Default value Default
        /// </summary>
        public Color NormalBackgroundColor
        {
            get { return (Color)GetValue(NormalBackgroundColorProperty); }
            set { SetValue(NormalBackgroundColorProperty, value); }
        }

        /// <summary>
        /// Color.Default leaves the platform's own background in place until a colour is set.
        /// </summary>
        public static readonly BindableProperty NormalBackgroundColorProperty = BindableProperty.Create(propertyName: "NormalBackgroundColor", returnType: typeof(Color), declaringType: typeof(FXButton), defaultValue: Color.Default);

        /// <summary>
        /// Border color. Default value Transparent
        /// </summary>
        public Color NormalBorderColor
        {
            get { return (Color)GetValue(NormalBorderColorProperty); }
            set { SetValue(NormalBorderColorProperty, value); }
        }

        /// <summary>
        /// Transparent means no border is visible unless a colour is set.
        /// </summary>
        public static readonly BindableProperty NormalBorderColorProperty = BindableProperty.Create(propertyName: "NormalBorderColor", returnType: typeof(Color), declaringType: typeof(FXButton), defaultValue: Color.Transparent);

        /// <summary>
        /// Text and icon color. Default value depends on Theme
        /// </summary>
        public Color NormalTextColor
        {
            get { return (Color)GetValue(NormalTextColorProperty); }
            set { SetValue(NormalTextColorProperty, value); }
        }

        /// <summary>
        /// Color.Default leaves the text colour to the platform or theme.
        /// </summary>
        public static readonly BindableProperty NormalTextColorProperty = BindableProperty.Create(propertyName: "NormalTextColor", returnType: typeof(Color), declaringType: typeof(FXButton), defaultValue: Color.Default);

        /// <summary>
        /// Background color when pressed. Default value Transparent.
        /// </summary>
        public Color PressedBackgroundColor
        {
            get { return (Color)GetValue(PressedBackgroundColorProperty); }
            set { SetValue(PressedBackgroundColorProperty, value); }
        }

        /// <summary>
        /// Transparent by default, so a pressed button shows no background unless a colour is set.
        /// </summary>
        public static readonly BindableProperty PressedBackgroundColorProperty = BindableProperty.Create(propertyName: "PressedBackgroundColor", returnType: typeof(Color), declaringType: typeof(FXButton), defaultValue: Color.Transparent);

        /// <summary>
        /// Border color when pressed
        /// </summary>
        public Color PressedBorderColor
        {
            get { return (Color)GetValue(PressedBorderColorProperty); }
            set { SetValue(PressedBorderColorProperty, value); }
        }

        public static readonly BindableProperty PressedBorderColorProperty = BindableProperty.Create(propertyName: "PressedBorderColor", returnType: typeof(Color), declaringType: typeof(FXButton), defaultValue: Color.Transparent);

        /// <summary>
        /// Text and icon color when pressed
        /// </summary>
        public Color PressedTextColor
        {
            get { return (Color)GetValue(PressedTextColorProperty); }
            set { SetValue(PressedTextColorProperty, value); }
        }

        /// <summary>
        /// Color.Default leaves pressed text in the platform or theme colour.
        /// </summary>
        public static readonly BindableProperty PressedTextColorProperty = BindableProperty.Create(propertyName: "PressedTextColor", returnType: typeof(Color), declaringType: typeof(FXButton), defaultValue: Color.Default);

        /// <summary>
        /// Background color when disabled.
        /// </summary>
        public Color DisabledBackgroundColor
        {
            get { return (Color)GetValue(DisabledBackgroundColorProperty); }
            set { SetValue(DisabledBackgroundColorProperty, value); }
        }

        /// <summary>
        /// Color.Default leaves the disabled background to the platform.
        /// </summary>
        public static readonly BindableProperty DisabledBackgroundColorProperty = BindableProperty.Create(propertyName: "DisabledBackgroundColor", returnType: typeof(Color), declaringType: typeof(FXButton), defaultValue: Color.Default);

        /// <summary>
        /// Border color when disabled
        /// </summary>
        public Color DisabledBorderColor
        {
            get { return (Color)GetValue(DisabledBorderColorProperty); }
            set { SetValue(DisabledBorderColorProperty, value); }
        }

        public static readonly BindableProperty DisabledBorderColorProperty = BindableProperty.Create(propertyName: "DisabledBorderColor", returnType: typeof(Color), declaringType: typeof(FXButton), defaultValue: Color.Transparent);

        /// <summary>
        /// Text and icon color when disabled
        /// </summary>
        public Color DisabledTextColor
        {
            get { return (Color)GetValue(DisabledTextColorProperty); }
            set { SetValue(DisabledTextColorProperty, value); }
        }

        /// <summary>
        /// Color.Default leaves disabled text to the platform or theme.
        /// </summary>
        public static readonly BindableProperty DisabledTextColorProperty = BindableProperty.Create(propertyName: "DisabledTextColor", returnType: typeof(Color), declaringType: typeof(FXButton), defaultValue: Color.Default);

        /// <summary>
        /// Uses the Disabled properties when the button is disabled. Otherwise uses normal and pressed properties.
        /// </summary>
        public bool ShowDisabledStyle
        {
            get { return (bool)GetValue(ShowDisabledStyleProperty); }
            set { SetValue(ShowDisabledStyleProperty, value); }
        }

        /// <summary>
        /// Off by default, so a disabled button keeps the normal and pressed colours until this is
        /// set to true.
        /// </summary>
        public static readonly BindableProperty ShowDisabledStyleProperty = BindableProperty.Create(propertyName: "ShowDisabledStyle", returnType: typeof(bool), declaringType: typeof(FXButton), defaultValue: false);

        /// <summary>
        /// Creates a new instance of <see cref="Button"/>.
        /// </summary>
        public FXButton()
        {
        }
    }
}

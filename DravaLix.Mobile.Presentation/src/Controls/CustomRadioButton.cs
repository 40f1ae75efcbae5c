/*
 * Carries only bindable state; the class has no layout or drawing code of its own, so what appears
 * on screen depends on the renderer that reads these properties.
 */
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Controls
{
    /// <summary>
    /// A radio button drawn by the platform's own control.
    /// </summary>
    public class CustomRadioButton : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(CustomRadioButton));
        /// <summary>
        /// Checked binds two-way by default, so a binding that states no mode also writes a changed
        /// Checked back to its source.
        /// </summary>
        public static readonly BindableProperty CheckedProperty = BindableProperty.Create(nameof(Checked), typeof(bool), typeof(CustomRadioButton), false, BindingMode.TwoWay);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(CustomRadioButton), Color.Default);
        /// <summary>
        /// Defaults to -1 when no size is set; any reader of FontSize has to handle that value.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(CustomRadioButton), -1d);
        public static readonly BindableProperty FontNameProperty = BindableProperty.Create(nameof(FontName), typeof(string), typeof(CustomRadioButton));

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }

        public bool Checked { get => (bool)GetValue(CheckedProperty); set => SetValue(CheckedProperty, value); }

        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }

        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }

        public string FontName { get => (string)GetValue(FontNameProperty); set => SetValue(FontNameProperty, value); }
    }
}

/*
 * Extends a Grid with five bindable values describing a border and background: corner radius,
 * stroke thickness, border colour, inner background colour and a shadow flag. Each CLR property is
 * a thin wrapper that reads or writes its BindableProperty through GetValue and SetValue, so XAML,
 * styles and bindings can set them. Nothing in this class reads these values to draw anything
 * itself.
 */
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Controls
{
    public class BorderedGrid : Grid
    {
        /// <summary>
        /// Defaults to a RoundingRadius built from 3; the getter's cast relies on the property
        /// being registered with that type.
        /// </summary>
        public RoundingRadius CornerRadius
        {
            get { return (RoundingRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// Reads 1 until something sets it.
        /// </summary>
        public int StrokeThickness
        {
            get
            {
                return (int)GetValue(StrokeThicknessProperty);
            }
            set
            {
                SetValue(StrokeThicknessProperty, value);
            }
        }

        public Color BorderColor
        {
            get
            {
                return (Color)GetValue(BorderColorProperty);
            }
            set
            {
                SetValue(BorderColorProperty, value);
            }
        }

        public Color InnerBackgroundColor
        {
            get
            {
                return (Color)GetValue(InnerBackgroundColorProperty);
            }
            set
            {
                SetValue(InnerBackgroundColorProperty, value);
            }
        }

        public bool AddShadow
        {
            get
            {
                return (bool)GetValue(AddShadowProperty);
            }
            set
            {
                SetValue(AddShadowProperty, value);
            }
        }

        /// <summary>
        /// Each name string must match its CLR property name above, because XAML and bindings look
        /// properties up by that name; all five default to OneWay binding.
        /// </summary>
        public static readonly BindableProperty StrokeThicknessProperty = BindableProperty.Create("StrokeThickness", typeof(int), typeof(BorderedGrid), 1, defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create("BorderColor", typeof(Color), typeof(BorderedGrid), default(Color), defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty InnerBackgroundColorProperty = BindableProperty.Create("InnerBackgroundColor", typeof(Color), typeof(BorderedGrid), default(Color), defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty AddShadowProperty = BindableProperty.Create("AddShadow", typeof(bool), typeof(BorderedGrid), false, defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create("CornerRadius", typeof(RoundingRadius), typeof(BorderedGrid), new RoundingRadius(3), defaultBindingMode: BindingMode.OneWay);
    }
}

/*
 * Shows a single Image whose source follows IsChecked and the two image sources. A tap only runs
 * Command with CommandParameter and never sets IsChecked, so the picture changes only when the
 * state bound to IsChecked is updated by that command or elsewhere.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Controls
{
    /// <summary>
    /// Shows the checked or unchecked image; a tap runs Command, which decides the new state.
    /// </summary>
    public class CheckBox : ContentView
    {
        /// <summary>
        /// Changing IsChecked reruns OnImageChanged to swap the picture.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(CheckBox), false, propertyChanged: OnImageChanged);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CheckBox));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(CheckBox));
        /// <summary>
        /// The image sources share the same callback, so a source set after IsChecked still shows
        /// the right picture.
        /// </summary>
        public static readonly BindableProperty CheckedImageSourceProperty = BindableProperty.Create(nameof(CheckedImageSource), typeof(ImageSource), typeof(CheckBox), propertyChanged: OnImageChanged);
        public static readonly BindableProperty UncheckedImageSourceProperty = BindableProperty.Create(nameof(UncheckedImageSource), typeof(ImageSource), typeof(CheckBox), propertyChanged: OnImageChanged);
        public static readonly BindableProperty CheckedColorProperty = BindableProperty.Create(nameof(CheckedColor), typeof(Color), typeof(CheckBox), Color.Default);
        public static readonly BindableProperty UncheckedColorProperty = BindableProperty.Create(nameof(UncheckedColor), typeof(Color), typeof(CheckBox), Color.Default);

        private readonly Image image = new Image();

        public CheckBox()
        {
            Content = image;
            // With no Command bound, a tap does nothing.
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Command?.Execute(CommandParameter)) });
        }

        public bool IsChecked { get => (bool)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        public ImageSource CheckedImageSource { get => (ImageSource)GetValue(CheckedImageSourceProperty); set => SetValue(CheckedImageSourceProperty, value); }

        public ImageSource UncheckedImageSource { get => (ImageSource)GetValue(UncheckedImageSourceProperty); set => SetValue(UncheckedImageSourceProperty, value); }

        public Color CheckedColor { get => (Color)GetValue(CheckedColorProperty); set => SetValue(CheckedColorProperty, value); }

        public Color UncheckedColor { get => (Color)GetValue(UncheckedColorProperty); set => SetValue(UncheckedColorProperty, value); }

        private static void OnImageChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var checkBox = (CheckBox)bindable;
            // Reads current values rather than newValue, so one callback serves all three
            // properties; e.g. IsChecked true with CheckedImageSource still null leaves the image
            // empty until that source is set.
            checkBox.image.Source = checkBox.IsChecked ? checkBox.CheckedImageSource : checkBox.UncheckedImageSource;
        }
    }
}

/*
 * Renders Options as a horizontal row of buttons, one per item, whose commands call Select with
 * the item's position. Select changes SelectedIndex and then runs OptionChangedCommand. The
 * SelectedIndex callback and the four colour callbacks all go through OnChanged, which repaints
 * every button from the current index and colours. Replacing Options rebuilds the row and also
 * ends in OnChanged, so new buttons get their colours at once.
 */
using System.Collections;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Controls
{
    /// <summary>
    /// A row of options of which one is selected; choosing one sets SelectedIndex and runs
    /// OptionChangedCommand.
    /// </summary>
    public class OptionSelector : ContentView
    {
        /// <summary>
        /// -1 means no option is selected; two-way, so a selection made by tapping flows back to
        /// the bound source.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(OptionSelector), -1, BindingMode.TwoWay, propertyChanged: OnChanged);
        public static readonly BindableProperty OptionsProperty = BindableProperty.Create(nameof(Options), typeof(IEnumerable), typeof(OptionSelector), propertyChanged: OnOptionsChanged);
        public static readonly BindableProperty OptionChangedCommandProperty = BindableProperty.Create(nameof(OptionChangedCommand), typeof(ICommand), typeof(OptionSelector));
        public static readonly BindableProperty SelectedTextColorProperty = BindableProperty.Create(nameof(SelectedTextColor), typeof(Color), typeof(OptionSelector), Color.Default, propertyChanged: OnChanged);
        public static readonly BindableProperty NotSelectedTextColorProperty = BindableProperty.Create(nameof(NotSelectedTextColor), typeof(Color), typeof(OptionSelector), Color.Default, propertyChanged: OnChanged);
        public static readonly BindableProperty SelectedBorderColorProperty = BindableProperty.Create(nameof(SelectedBorderColor), typeof(Color), typeof(OptionSelector), Color.Default, propertyChanged: OnChanged);
        public static readonly BindableProperty NotSelectedBorderColorProperty = BindableProperty.Create(nameof(NotSelectedBorderColor), typeof(Color), typeof(OptionSelector), Color.Default, propertyChanged: OnChanged);
        /// <summary>
        /// No callback: CanUnselect is read only when Select runs.
        /// </summary>
        public static readonly BindableProperty CanUnselectProperty = BindableProperty.Create(nameof(CanUnselect), typeof(bool), typeof(OptionSelector), false);

        private readonly StackLayout row = new StackLayout { Orientation = StackOrientation.Horizontal };

        public OptionSelector()
        {
            Content = row;
        }

        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }

        public IEnumerable Options { get => (IEnumerable)GetValue(OptionsProperty); set => SetValue(OptionsProperty, value); }

        public ICommand OptionChangedCommand { get => (ICommand)GetValue(OptionChangedCommandProperty); set => SetValue(OptionChangedCommandProperty, value); }

        public Color SelectedTextColor { get => (Color)GetValue(SelectedTextColorProperty); set => SetValue(SelectedTextColorProperty, value); }

        public Color NotSelectedTextColor { get => (Color)GetValue(NotSelectedTextColorProperty); set => SetValue(NotSelectedTextColorProperty, value); }

        public Color SelectedBorderColor { get => (Color)GetValue(SelectedBorderColorProperty); set => SetValue(SelectedBorderColorProperty, value); }

        public Color NotSelectedBorderColor { get => (Color)GetValue(NotSelectedBorderColorProperty); set => SetValue(NotSelectedBorderColorProperty, value); }

        public bool CanUnselect { get => (bool)GetValue(CanUnselectProperty); set => SetValue(CanUnselectProperty, value); }

        /// <summary>
        /// Chooses the option at index: selecting the selected one again clears it only when
        /// CanUnselect.
        /// </summary>
        public void Select(int index)
        {
            // Example: with SelectedIndex 2 and CanUnselect false, Select(2) returns here, so
            // neither the index changes nor the command runs.
            if (index == SelectedIndex && !CanUnselect)
            {
                return;
            }
            // With CanUnselect true, Select(2) from index 2 gives -1 and Select(3) gives 3; the
            // index is not checked against the option count, so one past the last button
            // highlights none.
            SelectedIndex = index == SelectedIndex ? -1 : index;
            // Runs with a null parameter, so the command has to read the new choice from
            // SelectedIndex or its bound source.
            OptionChangedCommand?.Execute(null);
        }

        private static void OnOptionsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var selector = (OptionSelector)bindable;
            // SelectedIndex is kept across a rebuild, so with fewer new options it may point past
            // the last button and none is highlighted.
            selector.row.Children.Clear();
            // A null Options gives an empty row; each closure captures its own deconstructed
            // index, so every button selects its own position.
            foreach (var (option, index) in (selector.Options?.Cast<object>() ?? Enumerable.Empty<object>()).Select((o, i) => (o, i)))
            {
                selector.row.Children.Add(new Button { Text = option?.ToString(), Command = new Command(() => selector.Select(index)) });
            }
            OnChanged(bindable, oldValue, newValue);
        }

        private static void OnChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var selector = (OptionSelector)bindable;
            // The row holds only buttons built here, so a button's position equals its option's
            // index.
            foreach (var (button, index) in selector.row.Children.OfType<Button>().Select((b, i) => (b, i)))
            {
                button.TextColor = index == selector.SelectedIndex ? selector.SelectedTextColor : selector.NotSelectedTextColor;
                button.BorderColor = index == selector.SelectedIndex ? selector.SelectedBorderColor : selector.NotSelectedBorderColor;
            }
        }
    }
}

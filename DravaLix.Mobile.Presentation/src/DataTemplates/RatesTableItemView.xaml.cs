/*
 * Shows one asset row of a rates table: the asset name, the last price and the percentage change.
 * Each bindable property reports changes through a propertyChanged callback, which writes straight
 * into the named labels instead of binding them. The price is parsed with the UI culture and
 * printed again with DecimalPlaces decimals in the invariant culture. The price label turns green
 * or red by comparing the new price with the previous one. DecimalPlaces and LastTitle may arrive
 * in either order, so a change to DecimalPlaces formats again a price that is already set.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DravaLix.Mobile.Presentation.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RatesTableItemView : ViewCell
    {
        /// <summary>
        /// Every property here follows one pattern: the static callback casts the bindable object
        /// to this cell and calls an instance handler. The ?. makes the callback do nothing for any
        /// other type.
        /// </summary>
        public static readonly BindableProperty AssetTitleProperty =
            BindableProperty.Create(
                propertyName: nameof(AssetTitle),
                returnType: typeof(string),
                declaringType: typeof(RatesTableItemView),
                defaultValue: null,
                propertyChanged: (bindable, oldValue, newValue) => { (bindable as RatesTableItemView)?.OnAssetTitleChanged(oldValue, newValue); });

        public string AssetTitle
        {
            get => (string)GetValue(AssetTitleProperty);
            set => SetValue(AssetTitleProperty, value);
        }

        public static readonly BindableProperty LastTitleProperty =
            BindableProperty.Create(
                propertyName: nameof(LastTitle),
                returnType: typeof(string),
                declaringType: typeof(RatesTableItemView),
                defaultValue: null,
                propertyChanged: (bindable, oldValue, newValue) => { (bindable as RatesTableItemView)?.OnLastTitleChanged(oldValue, newValue); });

        public string LastTitle
        {
            get => (string)GetValue(LastTitleProperty);
            set => SetValue(LastTitleProperty, value);
        }

        public static readonly BindableProperty ChangePercentTitleProperty =
            BindableProperty.Create(
                propertyName: nameof(ChangePercentTitle),
                returnType: typeof(string),
                declaringType: typeof(RatesTableItemView),
                defaultValue: null,
                propertyChanged: (bindable, oldValue, newValue) => { (bindable as RatesTableItemView)?.OnChangePercentTitleChanged(oldValue, newValue); });

        public string ChangePercentTitle
        {
            get => (string)GetValue(ChangePercentTitleProperty);
            set => SetValue(ChangePercentTitleProperty, value);
        }

        public static readonly BindableProperty ChangePercentTitleTextColorProperty =
            BindableProperty.Create(
                propertyName: nameof(ChangePercentTitleTextColor),
                returnType: typeof(Color),
                declaringType: typeof(RatesTableItemView),
                defaultValue: null,
                propertyChanged: (bindable, oldValue, newValue) => { (bindable as RatesTableItemView)?.OnChangePercentTitleTextColorChanged(oldValue, newValue); });

        public Color ChangePercentTitleTextColor
        {
            get => (Color)GetValue(ChangePercentTitleTextColorProperty);
            set => SetValue(ChangePercentTitleTextColorProperty, value);
        }

        /// <summary>
        /// The callback ignores the old and new values, because by the time it runs GetValue
        /// already returns the new count.
        /// </summary>
        public static readonly BindableProperty DecimalPlacesProperty =
            BindableProperty.Create(
                propertyName: nameof(DecimalPlaces),
                returnType: typeof(int),
                declaringType: typeof(RatesTableItemView),
                defaultValue: 0,
                propertyChanged: (bindable, oldValue, newValue) => { (bindable as RatesTableItemView)?.OnDecimalPlacesChanged(); });

        public int DecimalPlaces
        {
            get => (int)GetValue(DecimalPlacesProperty);
            set => SetValue(DecimalPlacesProperty, value);
        }

        /// <summary>
        /// Holds a hex string, not a Color. OnBackgroundColorChanged turns it into a Color with
        /// Color.FromHex and applies it to RootView.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty =
            BindableProperty.Create(
                propertyName: nameof(BackgroundColor),
                returnType: typeof(string),
                declaringType: typeof(RatesTableItemView),
                defaultValue: Resources.Colors.ColorResources.DefaultColor,
                propertyChanged: (bindable, oldValue, newValue) => { (bindable as RatesTableItemView)?.OnBackgroundColorChanged(oldValue, newValue); });

        public string BackgroundColor
        {
            get => (string)GetValue(BackgroundColorProperty);
            set => SetValue(BackgroundColorProperty, value);
        }

        public static readonly BindableProperty AutomationIdProperty =
            BindableProperty.Create(
                propertyName: nameof(AutomationId),
                returnType: typeof(string),
                declaringType: typeof(RatesTableItemView),
                defaultValue: null,
                propertyChanged: (bindable, oldValue, newValue) => { (bindable as RatesTableItemView)?.OnAutomationIdChanged(oldValue, newValue); });

        public string AutomationId
        {
            get => (string)GetValue(AutomationIdProperty);
            set => SetValue(AutomationIdProperty, value);
        }

        public RatesTableItemView()
        {
            InitializeComponent();

            // These placeholders stay until the first non-zero price and change arrive, because a
            // value of "0" never replaces them.
            LastLabel.Text = "-";
            ChangePercentLabel.Text = "-";
        }

        private void OnAssetTitleChanged(object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue))
            {
                return;
            }
            AssetLabel.Text = (string)newValue;
        }

        private void OnLastTitleChanged(object oldValue, object newValue)
        {
            // A "0" price counts as no data, and the label keeps its text and colour. The property
            // itself still becomes "0", so the next price is compared with 0 and turns green when
            // positive.
            if (Equals(oldValue, newValue) || (string)newValue == "0")
            {
                return;
            }

            LastLabel.Text = LastToString(newValue);
            // The colour is set after the text and compares against the previous property value,
            // so it shows the direction of the move: "1.20" then "1.25" gives green. The first
            // price compares with null, which reads as 0.
            OnLastTitleTextColorChanged(oldValue, newValue);
        }

        /// <summary>
        /// A price that came before its decimal places is formatted again when they come.
        /// </summary>
        private void OnDecimalPlacesChanged()
        {
            // Null and "0" are skipped for the same reason as in OnLastTitleChanged. The colour is
            // left alone because the price itself did not change.
            if (LastTitle != null && LastTitle != "0")
            {
                LastLabel.Text = LastToString(LastTitle);
            }
        }

        private void OnChangePercentTitleChanged(object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue) || (string)newValue == "0")
            {
                return;
            }

            // Shown exactly as bound, with no parsing or rounding.
            ChangePercentLabel.Text = (string)newValue;
        }

        private void OnChangePercentTitleTextColorChanged(object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue))
            {
                return;
            }

            ChangePercentLabel.TextColor = (Color)newValue;
        }

        private void OnBackgroundColorChanged(object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue))
            {
                return;
            }
            // propertyChanged runs only when a value is set, so until then RootView keeps the
            // background it already has.
            RootView.BackgroundColor = Color.FromHex((string)newValue);
        }

        private void OnLastTitleTextColorChanged(object oldValue, object newValue)
        {
            var oldValueNumber = ParseValue(oldValue);
            // Both sides go through ParseValue, so text that does not parse counts as 0. For
            // example, "abc" after "1.5" gives a change of -1.5 and turns the label red, while the
            // text shows "-".
            var change = ParseValue(newValue) - oldValueNumber;
            // An unchanged price keeps the current colour, so the colour of the last move stays
            // until the next move.
            if(Math.Abs(change) > double.Epsilon)
            {
                var color = Color.FromHex(change > 0 ? 
                    Resources.Colors.ColorResources.Green : (change < 0 ? 
                    Resources.Colors.ColorResources.Red : Resources.Colors.ColorResources.PrimaryTextColor));

                LastLabel.TextColor = color;
            }
        }

        /// <summary>
        /// A null value, or one that does not parse, reads as 0. The string is parsed as in
        /// LastToString, with the UI culture, the one the binding wrote the price in.
        /// </summary>
        private double ParseValue(object value)
        {
            return double.TryParse(value as string, NumberStyles.Any, CultureInfo.CurrentUICulture, out double number) ? number : 0.00;
        }

        private void OnAutomationIdChanged(object oldValue, object newValue)
        {
            // Once RootView has an id, later values are ignored and the first id stays.
            if (Equals(oldValue, newValue) || RootView.AutomationId != null)
            {
                return;
            }
            RootView.AutomationId = (string)newValue;
        }

        /// <summary>
        /// This parses with NumberStyles.Any and the UI culture, the one the binding wrote the
        /// price in. Text that does not parse is shown as "-".
        /// </summary>
        private string LastToString(object obj)
        {
            if(!double.TryParse(obj as string, NumberStyles.Any, CultureInfo.CurrentUICulture, out double number))
            {
                return "-";
            }
            var decimalsFormat = GetDecimalsFormat();
            // Printed in the invariant culture so the decimal separator is always a point. "1,5"
            // under a German UI culture with 2 places gives "1.50".
            return number.ToString(decimalsFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// One zero for each decimal place. With DecimalPlaces = 2 the format is "0.00", so
        /// 3.14159 becomes "3.14". With the default of 0 it is "0.", a whole number.
        /// </summary>
        private string GetDecimalsFormat()
        {
            var format = "0.";
            // A negative DecimalPlaces never enters the loop, which gives the same whole-number
            // format as 0.
            for (var i = 0; i < DecimalPlaces; i++)
            {
                format = $"{format}0";
            }
            return format;
        }
    }
}

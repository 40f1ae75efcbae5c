/*
 * Renders one calendar entry as a view whose bindable properties push values straight into child
 * labels, images and tap gestures through property-changed callbacks, not through bindings inside
 * the view. The constructor takes or resolves an image mapper and a logger, builds the visual
 * tree, then fills the static lookup data and sets the three figure labels to the not-available
 * text. Each callback compares the old and new values, and several reset their target to a default
 * before deciding, so a null or non-matching value restores that default. Tap and notification
 * commands are wrapped in new TapGestureRecognizer instances kept in fields, so later parameter
 * changes can reach them. Symbol and PotencySymbol are read only when a figure changes, so they
 * affect only figures set after them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Converters;
using DravaLix.Mobile.Presentation.MarkupExtensions;
using DravaLix.Mobile.Presentation.Resources.Colors;
using DravaLix.Mobile.Presentation.Resources.Enums;
using DravaLix.Mobile.Presentation.Resources.Images;
using DravaLix.Mobile.Presentation.Resources.Localization;
using DravaLix.Mobile.ViewModels.Mappers.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using static DravaLix.Practices.Common.Standard.Utility.Guard;

namespace DravaLix.Mobile.Presentation.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarItemControl : ContentView
    {
        #region Static Fields
        /// <summary>
        /// Static, so every row shares it: the constructor of each new instance overwrites it, and
        /// OnVolatilityChanged reads it to turn a volatility image name into an image source.
        /// </summary>
        static IImageResourcesMapper ImageResourceMapper;
        /// <summary>
        /// Recreated by InitializeProperties for each instance and used only by
        /// OnCountryCodeChanged to map a country code to the flag's resource id.
        /// </summary>
        static CountryCodeToImageConverter CountryCodeConverter;
        /// <summary>
        /// Indexed directly by the Volatility value, so its order defines the meaning of 0 to 3;
        /// any other value has no entry and is ignored.
        /// </summary>
        static List<string> VolatilityImageResources;
        #endregion

        #region Fields
        /// <summary>
        /// Kept so OnTappedCommandParameterChanged can change the parameter of the recognizer
        /// already attached to CalendarInfoView without rebuilding it.
        /// </summary>
        TapGestureRecognizer tapGesture;
        /// <summary>
        /// Same role as tapGesture, for the recognizer on NotificationView used by
        /// OnNotificationCommandParameterChanged.
        /// </summary>
        TapGestureRecognizer notificationGesture;
        #endregion

        #region Bindable Properties
        /// <summary>
        /// Default false; only a change to true gives the row the cell background, any other change
        /// restores the default color.
        /// </summary>
        public static readonly BindableProperty PastEventProperty =
        BindableProperty.Create("PastEvent",
                                typeof(bool),
                                typeof(CalendarItemControl),
                                false, BindingMode.OneWay,
                                propertyChanged: (bindable, value, newValue) => ((CalendarItemControl)bindable).OnPastEventChanged(value, newValue));
        /// <summary>
        /// Shown through OnTextChanged, which ignores blank text and may also give NotificationView
        /// its AutomationId.
        /// </summary>
        public static readonly BindableProperty EventNameProperty =
        BindableProperty.Create("EventName",
                                typeof(string),
                                typeof(CalendarItemControl),
                                string.Empty, BindingMode.OneWay,
                                propertyChanged: (bindable, value, newValue) =>
                                ((CalendarItemControl)bindable).OnTextChanged(value, newValue, ((CalendarItemControl)bindable).EventNameLabel));
        /// <summary>
        /// Taken as an already formatted string and shown as is; no date parsing happens here.
        /// </summary>
        public static readonly BindableProperty DateUtcProperty =
        BindableProperty.Create("DateUtc",
                                typeof(string),
                                typeof(CalendarItemControl),
                                string.Empty, BindingMode.OneWay,
                                propertyChanged: (bindable, value, newValue) => ((CalendarItemControl)bindable).OnDateUtcChanged(value, newValue));
        /// <summary>
        /// A change updates both the flag image and the code label.
        /// </summary>
        public static readonly BindableProperty CountryCodeProperty =
        BindableProperty.Create("CountryCode",
                                typeof(string),
                                typeof(CalendarItemControl),
                                string.Empty, BindingMode.OneWay,
                                propertyChanged: (bindable, value, newValue) => ((CalendarItemControl)bindable).OnCountryCodeChanged(value, newValue));
        /// <summary>
        /// Has no callback: it is read only while a figure is formatted, so changing it alone does
        /// not refresh figures already shown.
        /// </summary>
        public static readonly BindableProperty SymbolProperty =
        BindableProperty.Create("Symbol",
                                typeof(string),
                                typeof(CalendarItemControl),
                                string.Empty, BindingMode.OneWay);
        /// <summary>
        /// Like Symbol, read only while a figure is formatted; it is appended after the number
        /// unless Symbol is "%".
        /// </summary>
        public static readonly BindableProperty PotencySymbolProperty =
        BindableProperty.Create("PotencySymbol",
                                typeof(string),
                                typeof(CalendarItemControl),
                                string.Empty, BindingMode.OneWay);
        /// <summary>
        /// Nullable with a null default; a null value shows the not-available text.
        /// </summary>
        public static readonly BindableProperty ActualProperty =
        BindableProperty.Create("Actual",
                                typeof(decimal?),
                                typeof(CalendarItemControl),
                                null, BindingMode.OneWay,
                                propertyChanged: (bindable, value, newValue) =>
                                ((CalendarItemControl)bindable).OnDecimalChanged(value, newValue, ((CalendarItemControl)bindable).ActualLabel));
        public static readonly BindableProperty ConsensusProperty =
        BindableProperty.Create("Consensus",
                                typeof(decimal?),
                                typeof(CalendarItemControl),
                                null, BindingMode.OneWay,
                                propertyChanged: (bindable, value, newValue) =>
                                 ((CalendarItemControl)bindable).OnDecimalChanged(value, newValue, ((CalendarItemControl)bindable).ConsensusLabel));
        public static readonly BindableProperty PreviousProperty =
        BindableProperty.Create("Previous",
                                typeof(decimal?),
                                typeof(CalendarItemControl),
                                null, BindingMode.OneWay,
                                propertyChanged: (bindable, value, newValue) =>
                                ((CalendarItemControl)bindable).OnDecimalChanged(value, newValue, ((CalendarItemControl)bindable).PreviousLabel));
        /// <summary>
        /// The default -1 is outside the image list range, so a row whose volatility is never set
        /// keeps whatever image the layout gives it.
        /// </summary>
        public static readonly BindableProperty VolatilityProperty =
        BindableProperty.Create("Volatility",
                                typeof(int),
                                typeof(CalendarItemControl),
                                -1, BindingMode.OneWay,
                                propertyChanged: (bindable, value, newValue) => ((CalendarItemControl)bindable).OnVolatilityChanged(value, newValue));
        /// <summary>
        /// Nullable: true shows the actual figure in green, false in red, and null leaves the
        /// primary text color.
        /// </summary>
        public static readonly BindableProperty IsBetterThanExpectedProperty =
        BindableProperty.Create("IsBetterThanExpected",
                                typeof(bool?),
                                typeof(CalendarItemControl),
                                null, BindingMode.OneWay,
                                propertyChanged: (bindable, value, newValue) => ((CalendarItemControl)bindable).OnIsBetterChanged(value, newValue));
        /// <summary>
        /// Two-way so the bound source can also be updated from the control; here the value only
        /// switches the notification icons.
        /// </summary>
        public static readonly BindableProperty IsSubscribedProperty =
        BindableProperty.Create("IsSubscribed",
                                typeof(bool),
                                typeof(CalendarItemControl),
                                false,
                                BindingMode.TwoWay,
                                propertyChanged: (bindable, value, newValue) => ((CalendarItemControl)bindable).OnIsSubscribedChanged(value, newValue));
        /// <summary>
        /// Each new command replaces the tap recognizer on CalendarInfoView.
        /// </summary>
        public static readonly BindableProperty TappedCommandProperty =
        BindableProperty.Create("TappedCommand",
                                typeof(ICommand),
                                typeof(CalendarItemControl),
                                null, BindingMode.OneWay,
                                propertyChanged: (bindable, value, newValue) => ((CalendarItemControl)bindable).OnTappedCommandChanged(value, newValue));
        public static readonly BindableProperty TappedCommandParameterProperty =
        BindableProperty.Create("TappedCommandParameter",
                                typeof(object),
                                typeof(CalendarItemControl),
                                null, BindingMode.OneWay,
                                propertyChanged: (bindable, value, newValue) => ((CalendarItemControl)bindable).OnTappedCommandParameterChanged(value, newValue));
        /// <summary>
        /// Default true; the callback runs only on a change, so the first row keeps its layout
        /// height until the value becomes false.
        /// </summary>
        public static readonly BindableProperty IsFirstRowVisibleProperty =
        BindableProperty.Create("IsFirstRowVisible",
                                typeof(bool),
                                typeof(CalendarItemControl),
                                true, BindingMode.OneWay,
                                propertyChanged: (bindable, value, newValue) => ((CalendarItemControl)bindable).IsFirstRowVisibleChanged(value, newValue));
        /// <summary>
        /// Each new command replaces the tap recognizer on NotificationView.
        /// </summary>
        public static readonly BindableProperty NotificationCommandProperty =
        BindableProperty.Create("NotificationCommand",
                                typeof(ICommand),
                                typeof(CalendarItemControl),
                                null, BindingMode.OneWay,
                                propertyChanged: (bindable, value, newValue) => ((CalendarItemControl)bindable).OnNotificationTappedCommandChanged(value, newValue));
        public static readonly BindableProperty NotificationCommandParameterProperty =
        BindableProperty.Create("NotificationCommandParameter",
                                typeof(object),
                                typeof(CalendarItemControl),
                                null, BindingMode.OneWay,
                                propertyChanged: (bindable, value, newValue) => ((CalendarItemControl)bindable).OnNotificationCommandParameterChanged(value, newValue));
        #endregion

        #region Properties
        /// <summary>
        /// The CLR properties below only wrap GetValue and SetValue, so setting one in code runs
        /// the same change callback that a binding would.
        /// </summary>
        public bool PastEvent
        {
            get
            {
                return (bool)GetValue(PastEventProperty);
            }
            set
            {
                SetValue(PastEventProperty, value);
            }
        }
        public string EventName
        {
            get
            {
                return (string)GetValue(EventNameProperty);
            }
            set
            {
                SetValue(EventNameProperty, value);
            }
        }
        public string DateUtc
        {
            get
            {
                return (string)GetValue(DateUtcProperty);
            }
            set
            {
                SetValue(DateUtcProperty, value);
            }
        }
        public string CountryCode
        {
            get
            {
                return (string)GetValue(CountryCodeProperty);
            }
            set
            {
                SetValue(CountryCodeProperty, value);
            }
        }
        public string Symbol
        {
            get
            {
                return (string)GetValue(SymbolProperty);
            }
            set
            {
                SetValue(SymbolProperty, value);
            }
        }
        public string PotencySymbol
        {
            get
            {
                return (string)GetValue(PotencySymbolProperty);
            }
            set
            {
                SetValue(PotencySymbolProperty, value);
            }
        }
        public decimal? Actual
        {
            get
            {
                return (decimal?)GetValue(ActualProperty);
            }
            set
            {
                SetValue(ActualProperty, value);
            }
        }
        public decimal? Consensus
        {
            get
            {
                return (decimal?)GetValue(ConsensusProperty);
            }
            set
            {
                SetValue(ConsensusProperty, value);
            }
        }
        public decimal? Previous
        {
            get
            {
                return(decimal?)GetValue(PreviousProperty);
            }
            set
            {
                SetValue(PreviousProperty, value);
            }
        }
        public int Volatility
        {
            get
            {
                return (int)GetValue(VolatilityProperty);
            }
            set
            {
                SetValue(VolatilityProperty, value);
            }
        }
        public bool? IsBetterThanExpected
        {
            get
            {
                return (bool?)GetValue(IsBetterThanExpectedProperty);
            }
            set
            {
                SetValue(IsBetterThanExpectedProperty, value);
            }
        }
        public bool IsSubscribed
        {
            get
            {
                return (bool)GetValue(IsSubscribedProperty);
            }
            set
            {
                SetValue(IsSubscribedProperty, value);
            }
        }
        public ICommand TappedCommand
        {
            get
            {
                return (ICommand)GetValue(TappedCommandProperty);
            }
            set
            {
                SetValue(TappedCommandProperty, value);
            }
        }
        public object TappedCommandParameter
        {
            get
            {
                return GetValue(TappedCommandParameterProperty);
            }
            set
            {
                SetValue(TappedCommandParameterProperty, value);
            }
        }
        public ICommand NotificationCommand
        {
            get
            {
                return (ICommand)GetValue(NotificationCommandProperty);
            }
            set
            {
                SetValue(NotificationCommandProperty, value);
            }
        }
        public object NotificationCommandParameter
        {
            get
            {
                return GetValue(NotificationCommandParameterProperty);
            }
            set
            {
                SetValue(NotificationCommandParameterProperty, value);
            }
        }
        public bool IsFirstRowVisible
        {
            get
            {
                return (bool)GetValue(IsFirstRowVisibleProperty);
            }
            set
            {
                SetValue(IsFirstRowVisibleProperty, value);
            }
        }
        #endregion

        #region Constructor
        

        /// <summary>
        /// Usado en paginas xaml. No Eliminar
        /// </summary>
        public CalendarItemControl() : this(ServiceLocator.Resolve<IImageResourcesMapper>(), ServiceLocator.Resolve<ILogger>())
        {

        }

        /// <summary>
        /// ImageResourceMapper and the other static fields are shared by every instance. Each new
        /// instance replaces them, so all rows use the mapper passed to the most recently built
        /// control.
        /// </summary>
        public CalendarItemControl(IImageResourcesMapper iImageResourcesMapper, ILogger iLogger)
        {
            // The mapper is stored in a static field, so it also becomes the one used by every row
            // built earlier.
            ImageResourceMapper = ArgumentNotNullAndReturn(iImageResourcesMapper, nameof(iImageResourcesMapper));
            ArgumentNotNull(iLogger, nameof(iLogger));

            // Any failure in building the view or its initial state is logged and swallowed, so
            // the constructor returns a control that may be only partly built.
            try
            {
                // Must run before InitializeProperties, which writes to labels and images that
                // exist only after the view has been built.
                InitializeComponent();

                InitializeProperties();
            }
            catch (Exception ex)
            {
                iLogger.LogError(ex);
            }
        }
        #endregion

        #region Events Methods

        /// <summary>
        /// Rebuilds the shared static converter and image list each time a control is built, then
        /// sets this instance's starting display.
        /// </summary>
        void InitializeProperties()
        {
            CountryCodeConverter = new CountryCodeToImageConverter();
            // The position is the volatility level: for example, Volatility 2 selects
            // VolatilityMed and 0 selects NoVolatility.
            VolatilityImageResources = new List<string>()
            {
                ImageResources.NoVolatility,
                ImageResources.VolatilityLow,
				ImageResources.VolatilityMed,
				ImageResources.VolatilityHigh
            };
            // Syncs the two notification icons with the current IsSubscribed value (false by
            // default), because the callback fires only when the value changes.
            ToggleNotificationImage(IsSubscribed);
            // Figures start as not available, so a row whose Actual, Previous or Consensus stays
            // null still shows that text.
            ActualLabel.Text = AppResources.NA;
            PreviousLabel.Text = AppResources.NA;
            ConsensusLabel.Text = AppResources.NA;
        }

        void OnPastEventChanged(object oldValue, object newValue)
        {
            // The default background is applied first, so a change to false, or to a non-bool,
            // leaves the row with the default color.
            RootView.BackgroundColor = Color.FromHex(ColorResources.DefaultColor);
            if ((newValue is bool isPastEvent) && !Equals(oldValue, newValue))
            {
                if(isPastEvent)
                    RootView.BackgroundColor = Color.FromHex(ColorResources.CellBackgroundColor); 
            }
        }

        /// <summary>
        /// Null, empty or whitespace text is ignored, so the label keeps its previous text instead
        /// of being blanked.
        /// </summary>
        void OnTextChanged(object oldValue, object newValue, Label target)
        {
            // Null, blank or unchanged values leave the label untouched.
            if (newValue == null || (newValue is string stringValue && string.IsNullOrWhiteSpace(stringValue)) || Equals(oldValue, newValue))
                return;
            if (target != null)
            {
                target.Text = newValue.ToString();
                // The AutomationId is set only once, from the first label written; if CountryCode
                // "US" arrives before EventName, the id becomes "NotificationIcon_US".
                if (NotificationView.AutomationId == null)
                    NotificationView.AutomationId = $"NotificationIcon_{target.Text}";
            }
        }

        void OnDecimalChanged(object oldValue, object newValue, Label target)
        {
            // The text is reset first, so a null value or an unchanged one leaves the
            // not-available text.
            target.Text = AppResources.NA;
            // Formatting uses the current culture's decimal separator and always shows two decimal
            // places.
            if ((newValue is decimal decimalValue) && !Equals(oldValue, newValue))
            {
                // A percent sign follows the number and PotencySymbol is dropped: 2.5 gives
                // "2.50%". Otherwise Symbol "$" with PotencySymbol "K" and 1234.5 gives
                // "$1234.50K".
                if (Symbol == "%")
                {
                    target.Text = $"{decimalValue.ToString("0.00")}{Symbol}";
                    return;
                }
                target.Text = $"{Symbol}{decimalValue.ToString("0.00")}{PotencySymbol}";
            }
        }

        void OnIsBetterChanged(object oldValue, object newValue)
        {
            // Reset first, so a null or unchanged value gives the primary color rather than
            // keeping green or red.
            ActualLabel.TextColor = Color.FromHex(ColorResources.PrimaryTextColor);
            if ((newValue is bool isBetter) && !Equals(oldValue, newValue))
            {
                ActualLabel.TextColor = isBetter ? Color.FromHex(ColorResources.Green) : Color.FromHex(ColorResources.Red);
            }
        }

        /// <summary>
        /// A null, blank or unchanged code leaves both the flag and the code label as they were. A
        /// new code updates the flag through the converter and the label through OnTextChanged.
        /// </summary>
        void OnCountryCodeChanged(object oldValue, object newValue)
        {
            if (newValue == null || (newValue is string stringValue && string.IsNullOrWhiteSpace(stringValue)) || Equals(oldValue, newValue))
                return;
            // A converter result that is not a string sets ResourceId to null.
            FlagIcon.ResourceId = CountryCodeConverter.Convert(newValue, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture) as string;
            // Passing the same old and new values makes OnTextChanged pass its own checks, which
            // the guard above has already satisfied.
            OnTextChanged(oldValue, newValue, CountryCodeLabel);
        }

        void OnVolatilityChanged(object oldValue, object newValue)
        {
            if ((newValue is int intValue) && !Equals(oldValue, newValue))
            {
                // Only 0 up to one less than the list count selects an image; for example, 4 or -1
                // keeps the current image.
                if (intValue < VolatilityImageResources.Count && intValue >= 0)
                    VolatilityImage.Source = ImageResourceMapper.Convert(VolatilityImageResources[intValue], ImageType.Image);
            }
        }

        void OnDateUtcChanged(object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue))
                return;
            // A null value, or any value that is not a string, clears the label.
            DateUtcLabel.Text = newValue as string;
        }

        void OnIsSubscribedChanged(object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue))
                return;
            // A value that is not a bool leaves both icons as they were.
            if (newValue is bool isActive)
            {
                ToggleNotificationImage(isActive);
            }
        }

        void OnTappedCommandChanged(object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue))
                return;
            // Removes the recognizer at index 0; when CalendarInfoView has no other recognizers
            // this is the one added by the previous call, so commands replace each other instead
            // of stacking.
            if (CalendarInfoView.GestureRecognizers.Any())
                CalendarInfoView.GestureRecognizers.RemoveAt(0);
            // The new recognizer takes the parameter already bound, and later changes reach it
            // through OnTappedCommandParameterChanged.
            tapGesture = new TapGestureRecognizer
            {
                Command = newValue as ICommand,
                CommandParameter = TappedCommandParameter,
                NumberOfTapsRequired = 1
            };
            // A null command still adds a recognizer, whose taps then do nothing.
            CalendarInfoView.GestureRecognizers.Add(tapGesture);
        }

        /// <summary>
        /// Until a command has been set there is no gesture; the gesture made then takes the
        /// parameter.
        /// </summary>
        void OnTappedCommandParameterChanged(object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue))
                return;
            // Updates the live recognizer so the next tap passes the new parameter.
            if (tapGesture != null)
                tapGesture.CommandParameter = newValue;
        }
        void OnNotificationTappedCommandChanged(object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue))
                return;
            // Same replace-at-index-0 approach as the tap command, applied to NotificationView.
            if (NotificationView.GestureRecognizers.Any())
                NotificationView.GestureRecognizers.RemoveAt(0);
            // The current NotificationCommandParameter is copied into the new recognizer, so a
            // parameter set before the command is not lost.
            notificationGesture = new TapGestureRecognizer
            {
                Command = newValue as ICommand,
                CommandParameter = NotificationCommandParameter,
                NumberOfTapsRequired = 1
            };
            NotificationView.GestureRecognizers.Add(notificationGesture);
        }
        /// <summary>
        /// A parameter set before NotificationCommand is taken by the gesture made then.
        /// </summary>
        void OnNotificationCommandParameterChanged(object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue))
                return;
            // Before any notification command has been set there is no recognizer to update.
            if (notificationGesture != null)
                notificationGesture.CommandParameter = newValue;
        }
        /// <summary>
        /// Shows or hides the first header row by changing its height, without removing the row.
        /// </summary>
        void IsFirstRowVisibleChanged(object oldValue, object newValue)
        {
            if (Equals(oldValue, newValue))
                return;
            // An Auto height sizes the row to its content; false or a non-bool value sets the
            // height to 0, which hides it.
            if (newValue is bool isVisible && isVisible)
                HeaderView.RowDefinitions.First().Height = new GridLength(0, GridUnitType.Auto);
            else
                HeaderView.RowDefinitions.First().Height = 0;
        }

        /// <summary>
        /// Exactly one of the two notification images is visible at a time: the active image when
        /// subscribed, the inactive one otherwise.
        /// </summary>
        void ToggleNotificationImage(bool isActive)
        {
            if (isActive)
            {
                NotificationIconImageActive.IsVisible = true;
                NotificationIconImageInactive.IsVisible = false;
            }
            else
            {
                NotificationIconImageActive.IsVisible = false;
                NotificationIconImageInactive.IsVisible = true;
            }
        }
        #endregion




    }
}

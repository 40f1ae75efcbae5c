using Android.Content;
using Android.Widget;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Base.Droid.Renderers;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Controls;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace DravaLix.Mobile.Base.Droid.Renderers
{
    /// <summary>
    /// No ExportRenderer attribute appears here, so this renderer takes effect only if it is
    /// registered somewhere else.
    /// </summary>
    public class RadioButtonRenderer : ViewRenderer<CustomRadioButton, global::Android.Widget.RadioButton>
    {
        private global::Android.Content.Res.ColorStateList defaultTextColor;

        private readonly Context context;
        private readonly ILogger iLogger;
        private readonly global::Android.Graphics.Typeface fontStyle;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadioButtonRenderer"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public RadioButtonRenderer(Context context) : base(context) 
        {
            // The constructor context is kept because the native RadioButton is created later, in
            // OnElementChanged.
            this.context = context;
            iLogger = ServiceLocator.Resolve<ILogger>();
            var resource = Xamarin.Forms.Application.Current.Resources["RegularFont"];

            if (resource is OnPlatform<string> fontName)
            {
                // Unlike FXButtonRenderer, this uses the normal weight rather than bold.
                fontStyle = global::Android.Graphics.Typeface.Create(fontName.Android, global::Android.Graphics.TypefaceStyle.Normal);
            }
        }

        /// <summary>
        /// Called when [element changed].
        /// </summary>
        /// <param name="e">The <see cref="ElementChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnElementChanged(ElementChangedEventArgs<CustomRadioButton> e)
        {
            base.OnElementChanged(e);

            if (Control == null)
            {
                var button = new global::Android.Widget.RadioButton(this.context);
                // The theme's original text colours are saved so that setting TextColor back to
                // Default can restore them.
                this.defaultTextColor = button.TextColors;
                button.CheckedChange += OnCheckedChanged;
                this.SetNativeControl(button);
            }

	        // This runs for every new element, including a reused Control; with no new element the
	        // renderer is being detached and there is nothing to show.
            if (e.NewElement == null)
            {
                return;
            }

	        this.Control.Text = e.NewElement.Text;
	        this.Control.Checked = e.NewElement.Checked;
            UpdateTextColor();
            UpdateFont();
        }

        /// <summary>
        /// Updates the font.
        /// </summary>
        private void UpdateFont()
        {
            // A non-positive FontSize falls back to 12. Android reads the value as sp.
            Control.TextSize = (float)(Element.FontSize > 0 ? Element.FontSize : 12);
            this.Control.Typeface = fontStyle;
        }

        /// <summary>
        /// Called when [checked changed].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="global::Android.Widget.CompoundButton.CheckedChangeEventArgs"/> instance containing the event data.</param>
        private void OnCheckedChanged(object sender, global::Android.Widget.CompoundButton.CheckedChangeEventArgs e)
        {
	        // The check state flows back to the element. Setting Control.Checked from the element
	        // raises this event again, but writing the same value back causes no loop.
	        this.Element.Checked = e.IsChecked;
        }

        /// <summary>
        /// Called when [element property changed].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            switch (e.PropertyName)
            {
                case nameof(CustomRadioButton.Checked):
                    this.Control.Checked = this.Element.Checked;
                    break;

                case nameof(CustomRadioButton.Text):
                    this.Control.Text = this.Element.Text;
                    break;

                case nameof(CustomRadioButton.TextColor):
                    UpdateTextColor();
                    break;

                // FontName only triggers a refresh; the typeface always comes from the
                // "RegularFont" resource.
                case nameof(CustomRadioButton.FontName):
                case nameof(CustomRadioButton.FontSize):
                    UpdateFont();
                    break;
            }
        }

         /// <summary>
        /// Updates the color of the text.
        /// </summary>
        private void UpdateTextColor()
        {
	        if (Control == null || Element == null)
	        {
	        	return;
	        }

            if (Element.TextColor == Color.Default)
            {
                this.Control.SetTextColor(this.defaultTextColor);
            }
            else
            {
                this.Control.SetTextColor(Element.TextColor.ToAndroid());
            }
        }
    }
}

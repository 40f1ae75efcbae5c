/*
 * Renders the shared FXButton control on Android by replacing the native button's background with
 * a StateListDrawable built from three rounded GradientDrawables (disabled, pressed, normal) and
 * its text colour with a matching ColorStateList. OnElementChanged builds those drawables and
 * keeps them in fields, so OnElementPropertyChanged can later change their corner radii and
 * strokes in place; property changes that arrive before the drawables exist are ignored. The
 * typeface is read once in the constructor from the RegularFont resource and applied through
 * SetCustomFont. Exceptions in each step are logged through the resolved ILogger instead of being
 * rethrown.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using DravaLix.Logging.Abstractions.Standard;
using DravaLix.Mobile.Base.Droid.Renderers;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.Mobile.Presentation.Controls;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;

[assembly: ExportRenderer(typeof(FXButton), typeof(FXButtonRenderer))]

namespace DravaLix.Mobile.Base.Droid.Renderers
{
    public class FXButtonRenderer : ButtonRenderer
    {
        /// <summary>
        /// These three fields are null until OnElementChanged builds them, and they are the same
        /// instances the background state list holds, so editing them later changes what the button
        /// shows.
        /// </summary>
        GradientDrawable normal;
        GradientDrawable pressed;
        GradientDrawable disabled;
        private readonly Context context;
        private readonly ILogger iLogger;
        /// <summary>
        /// Stays null when the RegularFont resource is not an OnPlatform&lt;string&gt;, and
        /// SetCustomFont assigns it as it is.
        /// </summary>
        private readonly Typeface fontStyle;

        public FXButtonRenderer(Context context) : base(context) 
        {
            this.context = context;
            iLogger = ServiceLocator.Resolve<ILogger>();
            var resource = Xamarin.Forms.Application.Current.Resources["RegularFont"];

            if (resource is OnPlatform<string> fontName)
            {
                // The Android value of the platform-specific resource names the font, and it is
                // created Bold here, unlike the radio button renderer's Normal style.
                fontStyle = Typeface.Create(fontName.Android, TypefaceStyle.Bold);
            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Button> e)
        {
            try
            {
                base.OnElementChanged(e);

                // Without a native control there is nothing to style, so the drawables stay null
                // and property changes are skipped later.
                if (Control == null)
                {
                    return;
                }

                Control.SetAllCaps(false);
                Control.Gravity = GravityFlags.Center;
                Control.SetPadding(5, 0, 5, 0);
                SetCustomFont();

                // A direct cast is used, so an element that is not an FXButton throws
                // InvalidCastException, which the outer catch logs.
                var button = (FXButton)e.NewElement;
                if (button == null)
                {
                    return;
                }

                // Converted once and shared by all three drawables; see GetCornerRadius for the
                // eight-value layout.
                var radiusArray = GetCornerRadius(button.RoundingRadius);

                // Get tinted background color
                var typedValue = Context.ObtainStyledAttributes(new[] { 16843664 });
                // Gray is the fallback when the attribute is not set in the theme, and Recycle
                // must follow because the TypedArray must be returned before it is discarded.
                var defaultBackground = typedValue.GetColor(0, (int)global::Android.Graphics.Color.Gray);
                typedValue.Recycle();

                normal = new GradientDrawable();
                normal.SetColor(button.NormalBackgroundColor.ToAndroid());
                // The stroke width is only truncated to int, not converted through ToPixels as the
                // radii are, so a BorderWidth of 1.7 gives a 1-pixel stroke.
                normal.SetStroke((int)button.BorderWidth, button.NormalBorderColor.ToAndroid());
                normal.SetCornerRadii(radiusArray);

                pressed = new GradientDrawable();
                // A pressed colour left at Color.Default falls back to the theme colour read
                // above; the disabled drawable below does the same.
                pressed.SetColor(button.PressedBackgroundColor == Color.Default ? defaultBackground : button.PressedBackgroundColor.ToAndroid());
                pressed.SetStroke((int)button.BorderWidth, button.PressedBorderColor.ToAndroid());
                pressed.SetCornerRadii(radiusArray);

                disabled = new GradientDrawable();
                disabled.SetColor(button.DisabledBackgroundColor == Color.Default ? defaultBackground : button.DisabledBackgroundColor.ToAndroid());
                disabled.SetStroke((int)button.BorderWidth, button.DisabledBorderColor.ToAndroid());
                disabled.SetCornerRadii(radiusArray);

                var states = new StateListDrawable();
                // StateListDrawable uses the first entry that matches, so the not-enabled entry
                // goes first, then pressed, then enabled; with enabled before pressed, a pressed
                // enabled button would never show the pressed drawable.
                states.AddState(new[] { -global::Android.Resource.Attribute.StateEnabled }, disabled);
                states.AddState(new[] { global::Android.Resource.Attribute.StatePressed }, pressed);
                states.AddState(new[] { global::Android.Resource.Attribute.StateEnabled }, normal);

                // SetBackground exists only from API 16, so older versions use
                // SetBackgroundDrawable, whose failure is logged without stopping the text colour
                // setup below.
                if ((int)Build.VERSION.SdkInt < 16)
                {
                    try
                    {
                        Control.SetBackgroundDrawable(states);
                    }
                    catch (Exception ex)
                    {
                        iLogger.LogError(ex);
                    }
                }
                else
                {
                    Control.SetBackground(states);
                }

                // A ColorStateList also matches in order, so pressed comes before the enabled
                // entry, which would otherwise catch every enabled button.
                var textStates = new global::Android.Content.Res.ColorStateList(
                    new[]
                    {
                        new[] { -global::Android.Resource.Attribute.StateEnabled },
                        new[] { global::Android.Resource.Attribute.StatePressed },
                        new[] { global::Android.Resource.Attribute.StateEnabled },
                        new[] { -global::Android.Resource.Attribute.StateChecked }
                    },
                    new int[]
                    {
                        button.DisabledTextColor.ToAndroid(),
                        button.PressedTextColor.ToAndroid(),
                        button.NormalTextColor.ToAndroid(),
                        button.NormalTextColor.ToAndroid()
                    });

                Control.SetTextColor(textStates);
            }
            catch(Exception ex)
            {
                // A failure at any step leaves whatever styling was applied before it in place.
                iLogger.LogError(ex);
            }
        }

       
        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
               base.OnElementPropertyChanged(sender, e);

                var button = (FXButton)sender;
                // The drawables are null until OnElementChanged has built them, so changes that
                // arrive earlier are skipped.
                if (button == null || this.normal == null || this.pressed == null || this.disabled == null)
                {
                    return;
                }

                // SetCornerRadius gives all four corners one value and replaces the per-corner
                // radii taken from RoundingRadius; this value is passed without ToPixels
                // conversion.
                if (e.PropertyName == "CornerRadius")
                {
                    var cornerRadius = button.CornerRadius;
                    this.normal.SetCornerRadius(cornerRadius);
                    this.pressed.SetCornerRadius(cornerRadius);
                    this.disabled.SetCornerRadius(cornerRadius);
                }

                // Recomputes the per-corner array and applies it to the existing drawables, which
                // the state list already holds, so no new background is needed.
                if (e.PropertyName == FXButton.RoundingRadiusProperty.PropertyName)
                {
                    var radiusArray = GetCornerRadius(button.RoundingRadius);

                    this.normal.SetCornerRadii(radiusArray);
                    this.pressed.SetCornerRadii(radiusArray);
                    this.disabled.SetCornerRadii(radiusArray);
                }

                if (e.PropertyName == FXButton.ShowDisabledStyleProperty.PropertyName)
                {
                    // Replaces the state-list background with one flat ColorDrawable and the text
                    // colour list with a single colour, choosing the disabled or normal colours.
                    if (button.ShowDisabledStyle)
                    {
                        Control.SetTextColor(button.DisabledTextColor.ToAndroid());
                        Control.SetBackground(new ColorDrawable(button.DisabledBackgroundColor.ToAndroid()));
                    }
                    else 
                    {
                        Control.SetTextColor(button.NormalTextColor.ToAndroid());
                        Control.SetBackground(new ColorDrawable(button.NormalBackgroundColor.ToAndroid()));
                    }
                }

                // Each state drawable keeps its own border colour with the new width.
                if (e.PropertyName == "BorderWidth" || e.PropertyName == "BorderColor")
                {
                    this.normal.SetStroke((int)button.BorderWidth, button.NormalBorderColor.ToAndroid());
                    this.pressed.SetStroke((int)button.BorderWidth, button.PressedBorderColor.ToAndroid());
                    this.disabled.SetStroke((int)button.BorderWidth, button.DisabledBorderColor.ToAndroid());
                }
            }
            catch (Exception ex)
            {
                iLogger.LogError(ex);
            }
        }

        /// <summary>
        /// Applies the constructor's typeface, repeats the all-caps reset, and from API 21 sets
        /// elevation to zero.
        /// </summary>
        private void SetCustomFont()
        {
            try
            {
                if (Control == null) 
                {
                    return;  
                }

                Control.Typeface = fontStyle;
                Control.SetAllCaps(false);

                // fix for android shadow on buttons from API21
                if ((int)Build.VERSION.SdkInt >= 21)
                {
                    Control.Elevation = 0;
                }
            }
            catch(Exception ex)
            {
                iLogger.LogError(ex);
            }
        }

        /// <summary>
        /// SetCornerRadii takes eight floats, an x and a y radius per corner, in the order
        /// top-left, top-right, bottom-right, bottom-left, so each converted value is written
        /// twice. For example, TopLeft 4 on a screen of density 2 gives 8 pixels in entries 0 and
        /// 1.
        /// </summary>
        private float[] GetCornerRadius(RoundingRadius radius)
        {
            var topLeft = (float)context.ToPixels(radius.TopLeft);
            var topRight = (float)context.ToPixels(radius.TopRight);
            var bottomRight = (float)context.ToPixels(radius.BottomRight);
            var bottomLeft = (float)context.ToPixels(radius.BottomLeft);

            return new[] { topLeft, topLeft, topRight, topRight, bottomRight, bottomRight, bottomLeft, bottomLeft };
        }
    }
}

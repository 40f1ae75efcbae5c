/*
 * Picks a colour resource for a preset button. By default it is SecondaryColor for text and
 * DefaultColor for everything else, and the two are swapped when the button is the selected one.
 */
using DravaLix.Mobile.Presentation.Enums;
using DravaLix.Mobile.Presentation.Resources.Colors;
using Xamarin.Forms;

namespace DravaLix.Mobile.Presentation.Converters
{
    public static class SetColorConverter
    {
        public static object SetColor(object value, object parameter, AttributesElementEnum type)
        {
            var color = type == AttributesElementEnum.TextColor ? ColorResources.SecondaryColor : ColorResources.DefaultColor;

            if (value is string selectedPreset)
            {
                var binding = parameter as Binding;

                if (binding != null)
                {
                    // The parameter must be a Binding whose Source is a Button; when that button's
                    // Text matches the bound preset string, the button counts as selected.
                    if ((binding.Source as Button)?.Text == selectedPreset)
                    {
                        color = type == AttributesElementEnum.TextColor ? ColorResources.DefaultColor : ColorResources.SecondaryColor;
                    }
                }
            }

            return color;
        }
    }
}

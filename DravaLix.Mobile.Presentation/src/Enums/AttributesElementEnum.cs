/*
 * Selects which element attribute is meant: background color or text color.
 */
namespace DravaLix.Mobile.Presentation.Enums
{
    public enum AttributesElementEnum
    {
        BackgroundColor = 0,
        TextColor = 1
    }
}

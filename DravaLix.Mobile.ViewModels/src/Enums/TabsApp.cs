/*
 * Names two app tabs with explicit integer values that casts to and from int rely on.
 */
namespace DravaLix.Mobile.ViewModels.Enums
{
    public enum TabsApp
    {
        News = 0,
        Calendar = 2
    }
}

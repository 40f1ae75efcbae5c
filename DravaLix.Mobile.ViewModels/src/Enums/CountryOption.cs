/*
 * Four country selection modes: Default, All, None and Custom.
 */
namespace DravaLix.Mobile.ViewModels.Enums
{
    public enum CountryOption
    {
        Default,
        All,
        None,
        Custom
    }
}

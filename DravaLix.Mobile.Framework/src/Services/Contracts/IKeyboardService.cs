/*
 * Hides the keyboard through one call that takes no arguments.
 */
namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public interface IKeyboardService
    {
        void HideKeyboard();
    }
}

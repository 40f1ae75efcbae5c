/*
 * Closes the app through one call that takes no arguments.
 */
namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public interface ICloseApplication
    {
        void Close();
    }
}

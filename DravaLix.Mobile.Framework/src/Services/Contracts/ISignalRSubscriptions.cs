/*
 * One Initialize call that takes no arguments and returns nothing.
 */
namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public interface ISignalRSubscriptions
    {
        void Initialize();
    }
}

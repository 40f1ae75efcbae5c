/*
 * Ad display contract with a normal and a test entry point.
 */
namespace DravaLix.Mobile.ServiceLibrary.Services.Contracts
{
    public interface IAdService
    {
        void ShowAd();
        void TestAd();
    }
}

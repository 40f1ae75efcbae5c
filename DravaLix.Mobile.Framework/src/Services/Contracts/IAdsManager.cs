/*
 * Gives the banner height, as an int, for an ad unit.
 */
namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public interface IAdsManager
    {
        int GetHeightSizeForBanner(string adUnit);
    }
}

/*
 * Picks the banner height passed to AdSize by ad unit name: "rates" gets 44, "sponsored" gets 34,
 * and any other name, including null, falls to the default of 50.
 */
using DravaLix.Mobile.Framework.Services.Contracts;

namespace DravaLix.Mobile.Base.Droid.Services
{
    public class AdsManager : IAdsManager
    {
        #region Constants

        private const int HEIGHT_RATES = 44;
        private const int HEIGHT_DEFAULT = 50;
        private const int HEIGHT_SPONSORED = 34;

        #endregion

        #region IAdsManager implementations

        public int GetHeightSizeForBanner(string adUnit)
        {
            switch (adUnit)
            {
                case "rates":
                    return HEIGHT_RATES;
                case "sponsored":
                    return HEIGHT_SPONSORED;
                default:
                    return HEIGHT_DEFAULT;
            }
        }

        #endregion
    }
}

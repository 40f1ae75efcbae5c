/*
 * Read-only app settings for ads, the asset crypto flag and the support URL.
 */
namespace DravaLix.Mobile.ServiceLibrary.Configuration.Contracts
{
    public interface IAppConfiguration
    {
        string AdBannerUnitId { get; }

        int NumInteractionsBetweenAds { get; }
        bool AssetsCrypto { get; }
        string ContactSupportUrl { get; }
    }
}

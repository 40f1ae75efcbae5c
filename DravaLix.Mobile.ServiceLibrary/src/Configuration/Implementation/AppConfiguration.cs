/*
 * Implements IAppConfiguration by reading each property from the injected IConfiguration on every
 * access. The property's own name is the key, so renaming a property changes the key it reads.
 */
using DravaLix.Configuration.Abstractions.Standard;
using DravaLix.Mobile.ServiceLibrary.Configuration.Contracts;
using DravaLix.Practices.Common.Standard.Utility;

namespace DravaLix.Mobile.ServiceLibrary.Configuration.Implementation
{
    public class AppConfiguration : IAppConfiguration
    {
        #region Private properties.
        private readonly IConfiguration iConfiguration;
        #endregion

        #region Constructor.

        public AppConfiguration(IConfiguration iConfiguration)
        {
            this.iConfiguration = Guard.ArgumentNotNullAndReturn(iConfiguration, nameof(iConfiguration));
        }
        #endregion

        #region IAppConfiguration impelmentations.

        /// <summary>
        /// This class caches nothing: every read calls GetValue again, so a missing or
        /// unconvertible key surfaces when the property is read, not at construction.
        /// </summary>
        public string AdBannerUnitId => iConfiguration.GetValue<string>(nameof(AdBannerUnitId));

        public int NumInteractionsBetweenAds => iConfiguration.GetValue<int>(nameof(NumInteractionsBetweenAds));
        public bool AssetsCrypto => iConfiguration.GetValue<bool>(nameof(AssetsCrypto));
        public string ContactSupportUrl => iConfiguration.GetValue<string>(nameof(ContactSupportUrl));
        #endregion
    }
}

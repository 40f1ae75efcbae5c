/*
 * Reads Android-specific settings by key from the injected IConfiguration. Each property reads its
 * value again on every access, with no caching. AdMobUnitIds also runs the stored JSON string
 * through IConvert each time, so every read returns a newly deserialized sequence. The constructor
 * rejects null dependencies through Guard.
 */
using System.Collections.Generic;
using DravaLix.Configuration.Abstractions.Standard;
using DravaLix.Mobile.Presentation.Configuration.Models;
using DravaLix.Practices.Common.Standard.Utility;
using DravaLix.Serialization.Abstractions.Standard;

namespace DravaLix.Mobile.Base.Android.Configuration
{
    public class AndroidConfiguration : IAndroidConfiguration
    {
        #region Private Variables


        private readonly IConfiguration iConfiguration;
        private readonly IConvert iConvert;

        #endregion

        #region Constructors

        public AndroidConfiguration(IConfiguration iConfiguration, IConvert iConvert)
        {
            this.iConfiguration = Guard.ArgumentNotNullAndReturn(iConfiguration, nameof(iConfiguration));
            this.iConvert = Guard.ArgumentNotNullAndReturn(iConvert, nameof(iConvert));
        }

        #endregion

        #region IAndroidConfiguration Implementation

        public string MobileAdsApplicationCode => iConfiguration.GetValue<string>("MobileAdsApplicationCode");

        public string SciChartLicenseKey => iConfiguration.GetValue<string>("SciChartLicenseKey");

        /// <summary>
        /// The raw value under AdMobUnitIdsJson is a JSON string. It is deserialized on every
        /// access.
        /// </summary>
        public IEnumerable<AdConfigurationJson> AdMobUnitIds => iConvert.DeserializeObject<IEnumerable<AdConfigurationJson>>(iConfiguration.GetValue<string>("AdMobUnitIdsJson"));

        #endregion
    }
}

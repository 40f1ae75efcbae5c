/*
 * Settings for Android startup: the ad application code and SciChart license key that BaseActivity
 * reads, plus the ad unit list.
 */
using System.Collections.Generic;
using DravaLix.Mobile.Presentation.Configuration.Models;

namespace DravaLix.Mobile.Base.Android.Configuration
{
    public interface IAndroidConfiguration
    {
        #region Properties

        string MobileAdsApplicationCode { get; }

        string SciChartLicenseKey { get; }

        IEnumerable<AdConfigurationJson> AdMobUnitIds { get; }

        #endregion
    }
}

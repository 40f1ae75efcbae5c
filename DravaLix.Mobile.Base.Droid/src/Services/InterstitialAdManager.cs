/*
 * Shows interstitial ads for an ad unit and keeps the last created ad in one field. If that ad is
 * for the same unit and already loaded, it is shown at once. Otherwise a new ad replaces it, and
 * its listener shows the ad as soon as it loads and calls OnClosed when it closes.
 */
using Android.App;
using DravaLix.Mobile.Framework.Services.Contracts;
using Android.Gms.Ads;

namespace DravaLix.Mobile.Base.Droid.Services
{
    public class InterstitialAdManager : IInterstitialAdManager
    {
        private InterstitialAd ad;

        public System.Action OnClosed { get; set; }

        public void Show(string adUnit)
        {
            if (ad != null && ad.AdUnitId.Equals(adUnit))
            {
                if (Show(ad))
                {
                    return;
                }
            }

            var ctx = Application.Context;

            // OnClosed is copied into the listener when the ad is created, so setting it later
            // doesn't affect an ad that is already loading.
            InterstitialAdListener adListener = new InterstitialAdListener
            {
                OnLoaded = OnLoaded,
                OnClosed = OnClosed
            };

            ad = new InterstitialAd(ctx)
            {
                AdUnitId = adUnit,
                AdListener = adListener
            };

            var adRequest = new AdRequest.Builder();
            ad.LoadAd(adRequest.Build());
        }


        private bool Show(InterstitialAd ad)
        {
            // An ad that is still loading is not shown here; it is shown later from OnLoaded.
            if (this.ad == null || !this.ad.IsLoaded)
            {
                return false;
            }

            this.ad.Show();
            return true;
        }

        private void OnLoaded()
        {
            Show(ad);
        }
    }
}

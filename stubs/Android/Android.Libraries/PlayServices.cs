// Stand-in for Google Play Services: availability (always available) and ads, which load, are
// reported, and show nothing.
using System;
using Android.Content;

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        /// <summary>
        /// Always reports success, whatever the device; Google Play Services checks the device and
        /// can report services that are missing or out of date.
        /// </summary>
        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;

        public bool IsUserResolvableError(int errorCode) => false;

        public string GetErrorString(int errorCode) => $"error {errorCode}";
    }
}

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        public static void Initialize(Context context, string applicationCode) =>
            Console.WriteLine($"[Ads] initialized for {applicationCode}");
    }

    public class AdListener : Java.Lang.Object
    {
        public virtual void OnAdLoaded() { }
        public virtual void OnAdClosed() { }
        public virtual void OnAdFailedToLoad(int errorCode) { }
        public virtual void OnAdImpression() { }
        public virtual void OnAdLeftApplication() { }
        public virtual void OnAdOpened() { }
        public virtual void OnAdClicked() { }
    }

    public class AdRequest : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize : Java.Lang.Object
    {
        public const int FullWidth = -1;

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }
    }

    /// <summary>Loads at once; shown, it is reported and then closed, as no one is there to look.</summary>
    public class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }

        public AdListener AdListener { get; set; }

        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Loads at once and calls OnAdLoaded before returning; the real InterstitialAd loads
        /// asynchronously and calls the listener later.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            Console.WriteLine($"[Ads] interstitial {AdUnitId} loaded");
            IsLoaded = true;
            AdListener?.OnAdLoaded();
        }

        public void Show()
        {
            Console.WriteLine($"[Ads] interstitial {AdUnitId} shown");
            IsLoaded = false;
            AdListener?.OnAdOpened();
            AdListener?.OnAdClosed();
        }
    }
}

namespace Android.Gms.Ads.DoubleClick
{
    public class PublisherAdRequest : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public PublisherAdRequest Build() => new PublisherAdRequest();
        }
    }

    public class PublisherAdView : Views.ViewGroup
    {
        public PublisherAdView(Context context) : base(context)
        {
        }

        public string AdUnitId { get; set; }

        public AdListener AdListener { get; set; }

        public AdSize[] AdSizes { get; private set; } = new AdSize[0];

        public void SetAdSizes(params AdSize[] adSizes) => AdSizes = adSizes;

        /// <summary>
        /// Fetches nothing and calls OnAdLoaded at once; the real PublisherAdView loads
        /// asynchronously.
        /// </summary>
        public void LoadAd(PublisherAdRequest request)
        {
            Console.WriteLine($"[Ads] banner {AdUnitId} loaded, height {AdSizes[0].Height}");
            AdListener?.OnAdLoaded();
        }

        public void Destroy() => Console.WriteLine($"[Ads] banner {AdUnitId} destroyed");
    }
}

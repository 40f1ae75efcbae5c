/*
 * Turns the Google Mobile Ads banner callbacks into settable delegates, so a caller can react when
 * a banner loads or fails to load; a delegate left unset is skipped.
 */
using System;
using Android.Gms.Ads;

namespace DravaLix.Mobile.Base.Droid.Renderers
{
    public class AdSmartBannerListener : AdListener
    {
        public Action<int> OnAdFailedToLoadEvent { get; set; }

        public Action OnAdLoadedEvent { get; set; }

        public override void OnAdFailedToLoad(int errorCode)
        {
            OnAdFailedToLoadEvent?.Invoke(errorCode);
        }

        public override void OnAdLoaded()
        {
            OnAdLoadedEvent?.Invoke();
        }
    }
}

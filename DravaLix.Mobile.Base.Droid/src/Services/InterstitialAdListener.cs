/*
 * Forwards each Google Mobile Ads listener callback to a public delegate field, after running the
 * base implementation first. The load-failure error code is passed on unchanged to OnFailedToLoad,
 * and a delegate left null is skipped. InterstitialAdManager sets only OnLoaded and OnClosed, so
 * the other callbacks go unhandled there.
 */
using Android.Gms.Ads;

namespace DravaLix.Mobile.Base.Droid.Services
{
    public class InterstitialAdListener : AdListener
    {
        public System.Action OnClicked;
        public System.Action OnClosed;
        public System.Action<int> OnFailedToLoad;
        public System.Action OnImpression;
        public System.Action OnLeftApplication;
        public System.Action OnLoaded;
        public System.Action OnOpened;

        public override void OnAdLoaded()
        {
            base.OnAdLoaded();
            OnLoaded?.Invoke();
        }

        public override void OnAdClosed()
        {
            base.OnAdClosed();
            OnClosed?.Invoke();
        }

        public override void OnAdFailedToLoad(int errorCode)
        {
            base.OnAdFailedToLoad(errorCode);
            OnFailedToLoad?.Invoke(errorCode);
        }

        public override void OnAdImpression()
        {
            base.OnAdImpression();
            OnImpression?.Invoke();
        }

        public override void OnAdLeftApplication()
        {
            base.OnAdLeftApplication();
            OnLeftApplication?.Invoke();
        }

        public override void OnAdOpened()
        {
            base.OnAdOpened();
            OnOpened?.Invoke();
        }

        public override void OnAdClicked()
        {
            base.OnAdClicked();
            OnClicked?.Invoke();
        }
    }
}

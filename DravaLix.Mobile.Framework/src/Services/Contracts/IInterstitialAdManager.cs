/*
 * Shows an ad for an ad unit; OnClosed holds a settable callback.
 */
using System;

namespace DravaLix.Mobile.Framework.Services.Contracts
{
    public interface IInterstitialAdManager
    {
        Action OnClosed { get; set; }

        void Show(string adUnit);
    }
}

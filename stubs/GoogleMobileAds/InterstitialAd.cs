// Stand-in for the Google Mobile Ads plug-in's InterstitialAd (GoogleMobileAds.Api). This is a
// stand-in, not the plug-in: there is no ad network in this build, so every load fails and
// raises OnAdFailedToLoad with the reason; no ad is ever loaded, shown or closed.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string adUnitId;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad network in this build (ad unit " + adUnitId + ")" });
        }

        public void Show()
        {
            // Only a loaded ad is shown, and no ad loads here.
        }

        public void Destroy()
        {
            // Nothing was loaded, so there is nothing to release.
        }
    }
}

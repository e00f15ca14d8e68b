// Stand-in for the Google Mobile Ads plug-in (an ad service, which can't be had here): an
// interstitial loads at once and, shown, closes in the frame after it opens.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show() => EasyMobile.AdScreen.Show("Interstitial ad", () => OnAdClosed?.Invoke(this, EventArgs.Empty));

        public void Destroy() => loaded = false;
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;

            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}

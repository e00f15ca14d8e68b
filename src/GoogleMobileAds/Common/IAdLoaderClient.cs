/*
 * Loads an ad from an AdRequest and reports a failure or a loaded custom template through events.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine.Events;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}

/*
 * Enums for banner placement, ad networks, ad formats and how an ad ended; each format has its own
 * network enum listing the networks it offers.
 */
using UnityEngine.Events;

namespace EasyMobile
{
    public enum BannerAdPosition
    {
        Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight
    }

    public enum AdNetwork
    {
        None,
        AdColony,
        AdMob,
        Chartboost,
        Heyzap,
        UnityAds
    }

    public enum AdType
    {
        Banner, Interstitial, Rewarded
    }

    public enum AdFinishState
    {
        ADState_None,
        ADState_InterstitialAdCompleted,
        ADState_RewardedAdCompleted,
        ADState_RewardedAdSkipped
    }

    public enum BannerAdNetwork
    {
        /// <summary>
        /// Each member takes its value from AdNetwork, so a cast keeps the network: AdMob is 2 and
        /// Heyzap is 4 in both.
        /// </summary>
        None = AdNetwork.None, 
        AdMob = AdNetwork.AdMob, 
        Heyzap = AdNetwork.Heyzap, 
    }

    public enum BannerAdPos
    {
        Top, Bottom
    }

    public enum InterstitialAdNetwork
    {
        None,
        AdColony,
        AdMob,
        Chartboost,
        Heyzap,
        UnityAds
    }

    public enum RewardedAdNetwork
    {
        None,
        AdColony,
        AdMob,
        Chartboost,
        Heyzap,
        UnityAds
    }
}

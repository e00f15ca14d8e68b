// Stand-in for EasyMobile's Advertising (an ad service, which can't be had here): rewarded and
// interstitial ads are always ready and show as an object on the screen for one frame, then report
// that they were watched; banners show and hide; the removed-ads state is kept in PlayerPrefs.
using System;
using UnityEngine;

namespace EasyMobile
{
    public static class Advertising
    {
        private const string AdRemovedKey = "EM_REMOVE_ADS";
        private static GameObject banner;

        public static event Action<RewardedAdNetwork, AdLocation> RewardedAdCompleted;
        public static event Action<RewardedAdNetwork, AdLocation> RewardedAdSkipped;
        public static event Action<InterstitialAdNetwork, AdLocation> InterstitialAdCompleted;

        public static bool IsRewardedAdReady() => true;

        public static bool IsInterstitialAdReady() => true;

        public static void LoadRewardedAd()
        {
        }

        public static void LoadInterstitialAd()
        {
        }

        public static void ShowRewardedAd() => AdScreen.Show("Rewarded ad", () => RewardedAdCompleted?.Invoke(RewardedAdNetwork.AdMob, null));

        public static void ShowInterstitialAd() => AdScreen.Show("Interstitial ad", () => InterstitialAdCompleted?.Invoke(InterstitialAdNetwork.AdMob, null));

        public static void ShowBannerAd(BannerAdPosition position)
        {
            if (banner == null)
                banner = new GameObject("Banner ad (" + position + ")");
            banner.SetActive(true);
        }

        public static void HideBannerAd()
        {
            if (banner != null)
                banner.SetActive(false);
        }

        public static bool IsAdRemoved() => PlayerPrefs.GetInt(AdRemovedKey) == 1;

        public static void RemoveAds()
        {
            PlayerPrefs.SetInt(AdRemovedKey, 1);
            HideBannerAd();
        }

        public static void SubscriptRemoveAds() => RemoveAds();

        public static void ResetRemoveAds() => PlayerPrefs.SetInt(AdRemovedKey, 0);
    }

    /// <summary>
    /// An ad on the screen: in the frame after it opens, it closes and reports.
    /// </summary>
    internal class AdScreen : MonoBehaviour
    {
        private Action closed;

        internal static void Show(string name, Action closed) => new GameObject(name).AddComponent<AdScreen>().closed = closed;

        private void Update()
        {
            Destroy(gameObject);
            closed();
        }
    }
}

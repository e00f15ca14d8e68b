/*
 * Shared string keys for ad events, scene names and reward kinds, so any code that sends or checks
 * one of these names uses the same text.
 */
using UnityEngine;

public static class EventConst
{
    public const string ShowSplashInterstitialAd = "ShowSplashInterstitialAd";
    public const string ShowInterstitialAd = "ShowInterstitialAd";
    public const string LoadRewardedAd = "LoadRewardedAd";
    public const string ShowBannerAd = "ShowBannerAd";
    public const string RewardedAdSkipped = "RewardedAdSkipped";
    public const string RewardedAdCompleted = "RewardedAdCompleted";
    public const string InterstitialAdCompleted = "InterstitialAdCompleted";

    public const string RemoveAd = "RemoveAd";
    public const string MainScene = "MainScene";
    /// <summary>
    /// Unlike the other values, these three end with an underscore.
    /// </summary>
    public const string Complete = "Complete_";
    public const string Buy = "Buy_";
    public const string Level = "Level_";
    public const string Order_7d = "Order_7d";


    /// <summary>
    /// The value is only the part after RewardedAdCompleted_, so the string is reward_5, not the
    /// full constant name.
    /// </summary>
    public const string RewardedAdCompleted_reward_5 = "reward_5";
    public const string RewardedAdCompleted_reward_spin = "reward_spin";
    public const string RewardedAdCompleted_reward_level = "reward_level";
    public const string RewardedAdCompleted_reward_login = "reward_login";
}

/*
 * Exercises the coin shop, free-coin ads, subscription and ad removal by scripting taps and waits
 * on a signed-in game. Each test then checks the coin balance, the rendered screen text, the
 * ad-removal flag or the AppsFlyer event log. A purchase only takes effect after
 * InAppPurchasing.SetPaidForTest marks its product paid, so each purchase test taps once unpaid
 * and once paid. Every test starts from a 10-coin balance.
 */
using System.Linq;
using EasyMobile;
using Host;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void AnUnpaidCoinPackGivesNothingAndAPaidOneGivesItsCoins()
    {
        StartSignedIn();
        Do("tap Shop");
        Do("tap AddCoin_4.99");
        // The pack is not marked paid yet, so the balance stays at the starting 10.
        Assert.Equal(10, Coins);

        InAppPurchasing.SetPaidForTest(EM_IAPConstants.Product_AddCoin_4_99, true);
        Do("tap AddCoin_4.99");
        // 10 starting coins plus 1330 from the pack gives 1340.
        Assert.Equal(1340, Coins);
        Assert.Contains("Coins \"1340\"", Screen);
        Assert.Equal("Buy_4.99", AppsFlyer.events.Last().Key);
        Do("tap ShopClose");
        Assert.DoesNotContain("CoinShop", Screen);
    }

    [Fact]
    public void FreeCoinsByAdPayWatchAdsCoinInTheShopAndInTheLevel()
    {
        StartSignedIn();
        Do("tap Shop");
        Do("tap ShopFree");
        // The shop's free ad adds 5 (10 to 15), and the level's Free button adds another 5 (15 to
        // 20), matching the reward_5 event key.
        Assert.Equal(15, Coins);
        Do("tap ShopClose");
        OpenLevel("Beginner", 1);
        Do("tap Free");
        Assert.Equal(20, Coins);
        Assert.Equal("reward_5", AppsFlyer.events.Last().Key);
    }

    [Fact]
    public void ASubscriptionRemovesAdsAndGives150CoinsOnceADay()
    {
        StartSignedIn();
        Do("tap Shop");
        Do("tap Subscribe");
        // Even after waiting, no subscription dialog opens while the product is unpaid.
        Do("wait 3");
        Assert.DoesNotContain("SubscribeDialog", Screen);

        InAppPurchasing.SetPaidForTest(EM_IAPConstants.Product_Subscription_5_99, true);
        Do("tap Subscribe");
        string screen = Screen;
        // Once paid, both the Subscribe and NoAds buttons leave the screen.
        Assert.DoesNotContain("Subscribe [button]", screen);
        Assert.DoesNotContain("NoAds", screen);
        Do("wait 2");
        Do("tap SubscribeYes");
        // Collecting the daily subscription reward adds 150 to the starting 10.
        Assert.Equal(160, Coins);
        Assert.DoesNotContain("SubscribeDialog", Screen);

        // Reloading on the same day must not reopen the dialog, because the 150 coins are paid
        // only once a day.
        Scene.Load();
        Do("wait 3");
        Assert.DoesNotContain("SubscribeDialog", Screen);
        Do("tap Shop");
        Assert.DoesNotContain("Subscribe [button]", Screen);
    }

    [Fact]
    public void TheNoAdsButtonBuysRemoveAdsOnlyWhenPaid()
    {
        StartSignedIn();
        Do("tap NoAds");
        // An unpaid tap leaves ads enabled and the NoAds button visible.
        Assert.False(Advertising.IsAdRemoved());
        Assert.Contains("NoAds", Screen);

        InAppPurchasing.SetPaidForTest(EM_IAPConstants.Product_Remove_Ads, true);
        Do("tap NoAds");
        Assert.True(Advertising.IsAdRemoved());
        Assert.DoesNotContain("NoAds", Screen);
        Assert.Equal("RemoveAd", AppsFlyer.events.Last().Key);
    }

    [Fact]
    public void RestoreRemovesAdsOnlyWhenTheStoreRestoresAPurchaseAndResetBringsThemBack()
    {
        StartSignedIn();
        // With nothing paid, Restore leaves ads enabled.
        GalvelioAdManager.instance.Restore();
        Assert.False(Advertising.IsAdRemoved());

        InAppPurchasing.SetPaidForTest(EM_IAPConstants.Product_Remove_Ads, true);
        GalvelioAdManager.instance.Restore();
        Assert.True(Advertising.IsAdRemoved());
        Assert.DoesNotContain("NoAds", Screen);

        // ResetRemoveAds clears the flag and brings the NoAds button back.
        GalvelioAdManager.instance.ResetRemoveAds();
        Assert.False(Advertising.IsAdRemoved());
        Assert.Contains("NoAds", Screen);
    }

    [Fact]
    public void AdsRemovedStopTheInterstitialButNotTheRewardedAd()
    {
        StartSignedIn();
        Advertising.RemoveAds();
        // The event count is taken here so that only events logged by the two ad calls below are
        // compared.
        int events = AppsFlyer.events.Count;
        GalvelioAdManager.instance.ShowInterstitialAd();
        Do("wait 0.1");
        // No new event means the interstitial was suppressed.
        Assert.Equal(events, AppsFlyer.events.Count);
        GalvelioAdManager.instance.ShowRewardedAd();
        Do("wait 0.1");
        Assert.Equal(new[] { "LoadRewardedAd", "RewardedAdCompleted" }, AppsFlyer.events.Skip(events).Select(e => e.Key));
        // The completed rewarded ad still leaves the balance at 10 in this path.
        Assert.Equal(10, Coins);
    }
}

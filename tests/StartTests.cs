/*
 * Loads the scene from a fresh start and checks the startup order: coins, menu music and splash
 * first, then a banner, then the daily sign-in dialog. The sign-in progress is kept as a date
 * string under the PlayerPrefs key Reward_day_0. Tests backdate that key to choose which day the
 * dialog offers. Calling Advertising.RemoveAds before loading skips the splash and banner.
 */
using System;
using System.Linq;
using EasyMobile;
using Host;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstRunGivesTenCoinsPlaysMenuMusicThenSplashAdBannerAndDailySignIn()
    {
        Scene.Load();
        string screen = Screen;
        Assert.Contains("Coins \"10\"", screen);
        Assert.Contains("MenuMusic ~playing~", screen);
        Assert.Contains("Splash", screen);

        // By just over ten seconds the splash has closed and the banner is showing.
        Do("wait 10.1");
        screen = Screen;
        Assert.DoesNotContain("Splash", screen);
        Assert.Contains("Banner ad (Bottom)", screen);
        Assert.Contains("ShowSplashInterstitialAd", AppsFlyer.events.Select(e => e.Key));

        Do("wait 1");
        Assert.Contains("Day1 \"Day 1: 100 coins\"", Screen);
        Do("tap Collect");
        // Day 1 pays 100, so the balance goes from 10 to 110.
        Assert.Equal(110, Coins);
        Assert.DoesNotContain("SignInDialog", Screen);

        Scene.Load();
        // A second load after collecting waits past the splash, and neither the dialog nor the
        // balance changes.
        Do("wait 12");
        Assert.DoesNotContain("SignInDialog", Screen);
        Assert.Equal(110, Coins);
    }

    [Fact]
    public void WithAdsRemovedTheSplashAndBannerAreSkippedButTheSignInStillOpens()
    {
        Advertising.RemoveAds();
        Scene.Load();
        Do("wait 1");
        string screen = Screen;
        Assert.DoesNotContain("Splash", screen);
        Assert.DoesNotContain("NoAds", screen);
        Assert.DoesNotContain("Banner ad", screen);
        Assert.Contains("SignInDialog", screen);
    }

    [Fact]
    public void TheSignInPaysTheDayOfTheWeekOnceADay()
    {
        // Backdating by three days makes today Day 4, which pays 200.
        PlayerPrefs.SetString("Reward_day_0", DateTime.Now.AddDays(-3).ToString());
        Advertising.RemoveAds();
        Scene.Load();
        Do("wait 1");
        Assert.Contains("Day4", Screen);
        Do("tap Collect");
        Assert.Equal(10 + 200, Coins);

        Scene.Load();
        Do("wait 1");
        Assert.DoesNotContain("SignInDialog", Screen);
    }

    [Fact]
    public void TheSignInRewardIsDoubledByAnAd()
    {
        Advertising.RemoveAds();
        Scene.Load();
        Do("wait 1");
        // Doubling Day 1's 100 gives 200, so the balance goes from 10 to 210.
        Do("tap CollectDouble");
        Assert.Equal(210, Coins);
        Assert.DoesNotContain("SignInDialog", Screen);
    }

    [Fact]
    public void AfterAWeekTheSignInNoLongerOpens()
    {
        // Backdating by seven days puts the start a full week back, so no dialog opens.
        PlayerPrefs.SetString("Reward_day_0", DateTime.Now.AddDays(-7).ToString());
        Advertising.RemoveAds();
        Scene.Load();
        Do("wait 2");
        Assert.DoesNotContain("SignInDialog", Screen);
    }
}

/*
 * Checks the rewards and services around play: the mini wheel that shows up after repeated moves,
 * the rating reward, the game centre button, analytics events for purchases, and the detail dialog
 * and press look on the home screen. The tests drive the host with taps and waits. Afterwards they
 * read coins, PlayerPrefs, the AppsFlyer event list and the store review state, and some call game
 * methods directly where no button is tapped.
 */
using System.Collections.Generic;
using System.Linq;
using EasyMobile;
using Host;
using UnityEngine;
using Xunit;

public class RewardTests : GameTest
{
    [Fact]
    public void TheMiniWheelComesAfterEnoughMovesForNineSecondsAndItsSpinPaysItsSlot()
    {
        StartSignedIn();
        OpenLevel("Beginner", 1);
        string[] words = Words("Beginner", 1);
        // Four wrong moves bring no wheel; the fifth shows it, and it goes away by itself nine
        // seconds later.
        for (int i = 0; i < 4; i++)
            DragWrongWord(words);
        Assert.DoesNotContain("lunpan(Clone)", Screen);
        DragWrongWord(words);
        Assert.Contains("lunpan(Clone) (mini_wheel)", Screen);
        Do("wait 9");
        Assert.DoesNotContain("lunpan(Clone)", Screen);

        // Five more moves bring it back, and tapping it opens the wheel dialog showing WATCH ADS.
        for (int i = 0; i < 5; i++)
            DragWrongWord(words);
        Do("tap lunpan(Clone)");
        Assert.Contains("PanText \"WATCH  ADS\"", Screen);
        // The first PanMenu tap readies the spin. The second starts it and locks the button while
        // the wheel turns.
        Do("tap PanMenu");
        Assert.Contains("PanText \"TAP  TO  START\"", Screen);
        Transform wheel = Program.Find("ImageLuckey").transform;
        Do("tap PanMenu");
        Assert.Contains("PanMenu [locked]", Screen);
        // Waits up to 60 steps of 0.25 seconds, 15 seconds in all, for the prize text.
        for (int i = 0; i < 60 && !Screen.Contains("GET"); i++)
            Do("wait 0.25");
        int prize = int.Parse(Screen.Split("PanText \"GET  ")[1].Split(' ')[0]);
        // For a turn of a degrees, up is (-sin a, cos a), so Atan2(-up.x, up.y) gives a back in
        // -180 to 180. Rounding to sixths of a turn and adding 6 before % 6 picks a slot from 0 to
        // 5. At -120 degrees, -2 becomes 4, and 4 % 3 = 1 gives 10 coins; the prizes go 5, 10, 15
        // round the wheel twice.
        float angle = Mathf.Rad2Deg * (float)System.Math.Atan2(-wheel.up.x, wheel.up.y);
        int slot = ((int)System.Math.Round(angle / 60) + 6) % 6;
        Assert.Equal(new[] { 5, 10, 15 }[slot % 3], prize);
        // A second later the dialog and the mini wheel are gone, and the prize is added to the 10
        // coins held.
        Do("wait 1");
        Assert.DoesNotContain("LuckeyPan", Screen);
        Assert.DoesNotContain("lunpan", Screen);
        Assert.Equal(10 + prize, Coins);
    }

    [Fact]
    public void RatingPays20CoinsOnce()
    {
        StartSignedIn();
        OpenLevel("Beginner", 1);
        FinishLevel("Beginner", 1);
        Do("tap Next");
        // The ThankYou text is not shown at once. Two seconds on, 20 coins have been added to 10,
        // and the store says no further rating can be requested.
        Do("tap RateOK");
        Assert.DoesNotContain("ThankYou", Screen);
        Do("wait 2");
        Assert.Equal(30, Coins);
        Assert.False(StoreReview.CanRequestRating());

        // Calling the rating handler again directly pays nothing more.
        ALSAFEN.GameManager.Instance.OnClikStore_OK();
        Do("wait 2");
        Assert.Equal(30, Coins);
    }

    [Fact]
    public void TheGameCentreButtonSignsInThenShowsTheReportedScore()
    {
        StartSignedIn();
        // The first tap signs in; after a score of 120 is reported, the second tap's output shows
        // it on the leaderboard.
        Do("tap GameCenter");
        GalvelioAdManager.instance.ReportScore(120);
        Assert.Contains("Leaderboard Stars: 120", Do("tap GameCenter"));
    }

    [Fact]
    public void PurchasesAndEventsReachAnalytics()
    {
        StartSignedIn();
        Assert.Equal("YOUR_APPSFLYER_KEY", AppsFlyer.devKey);
        AFWrapper.Purchase(EM_IAPConstants.Product_AddCoin_0_99, "0.99");
        GalvelioAdManager.Purchase(EM_IAPConstants.Product_AddCoin_2_99, "2.99");
        GalvelioAdManager.TrackEvent("Complete_1");
        // These are the last three events in order: two purchases made through the two purchase
        // paths, and one tracked event.
        var tracked = AppsFlyer.events.Skip(AppsFlyer.events.Count - 3).ToArray();
        Assert.Equal(new[] { "af_purchase", "af_purchase", "Complete_1" }, tracked.Select(e => e.Key));
        // The product name becomes the content id AddCoin_0.99 and the price becomes revenue in
        // USD. An event tracked by name alone carries that name with the value 1.
        Assert.Equal(new Dictionary<string, string> { ["af_revenue"] = "0.99", ["af_content_type"] = "category_a", ["af_content_id"] = "AddCoin_0.99", ["af_currency"] = "USD" }, tracked[0].Value);
        Assert.Equal("AddCoin_2.99", tracked[1].Value["af_content_id"]);
        Assert.Equal("1", tracked[2].Value["Complete_1"]);
    }

    [Fact]
    public void TheDetailDialogLinksAndThePressedLook()
    {
        StartSignedIn();
        Do("tap Info");
        Assert.Contains("Detail", Screen);
        // The output of each link button holds an OpenURL line for its page.
        Assert.Contains("OpenURL http://www.gamestudio.example/about/show.php?lang=cn&id=106", Do("tap DetailPrivacy"));
        Assert.Contains("OpenURL http://www.gamestudio.example/about/show.php?lang=cn&id=107", Do("tap DetailTerms"));
        Do("tap DetailClose");
        Assert.DoesNotContain("Detail", Screen);
        Do("tap Email");
        Assert.Contains("ClickSound ~playing~", Screen);

        // Play1 is moved off its place first. After the tap x is still 4 but y is 0, so the press
        // sets only the vertical position.
        var play = (RectTransform)Program.Find("Play1").transform;
        play.anchoredPosition = new Vector2(4, -10);
        Do("tap Play1");
        Assert.Equal(4, play.anchoredPosition.x);
        Assert.Equal(0, play.anchoredPosition.y);
    }
}

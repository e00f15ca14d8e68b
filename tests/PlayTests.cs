/*
 * Plays Beginner levels through drags, taps and waits in the host. The board letters and
 * hidden-word rows are read from the shown screen, and the words from the level file. The checks
 * cover the result screen's quality text, move count and stars, and the progress JSON saved under
 * the package key. They also cover hints and their coin cost, undo, reset and replay, the
 * interstitial count taken from AppsFlyer events, and the way back through the level list.
 */
using System.Linq;
using ALSAFEN;
using Host;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void APerfectLevelFillsTheMinimapScoresTheBigStarSavesProgressAndUnlocksTheNext()
    {
        StartSignedIn();
        OpenLevel("Beginner", 1);
        string[] words = Words("Beginner", 1);
        // Beginner 1 has three three-letter words, so the board starts with nine letters.
        Assert.Equal(9, Board().Length);
        Assert.Contains("LevelName \"Beginner 1-1\"", Screen);

        Drag(words[1]);
        // A found word's three letters leave the board, 9 becoming 6.
        Assert.Equal(6, Board().Length);
        Do("wait 0.3");
        // After a short wait the found word shows in the second of its three rows, between two
        // rows still hidden as ___.
        Assert.Contains("\n        ___\n        " + words[1] + "\n        ___\n", Screen);
        Drag(words[0]);
        Drag(words[2]);
        Do("wait 5");
        string screen = Screen;
        Assert.Contains("Quality \"Perfect!\"", screen);
        // Three words in three moves is perfect. The saved progress gets starNumber 4, the
        // big-star mark, with 3 as the move record, and level 2 is unlocked with no stars.
        Assert.Contains("Moves \"3\"", screen);
        Assert.Contains("ResultBigStar2", screen);
        Assert.Contains("PreviousRecord \"Previous Record : 0\"", screen);
        LevelStatus[] progress = JsonHelper.FromJson<LevelStatus>(PlayerPrefs.GetString("Beginner 1"));
        Assert.Equal(new[] { 4, 0 }, progress.Take(2).Select(level => level.starNumber));
        Assert.Equal(new[] { 1, 1, 0 }, progress.Take(3).Select(level => level.unlock));
        Assert.Equal(3, progress[0].moveRecord);

        Do("tap Next");
        screen = Screen;
        Assert.Contains("LevelName \"Beginner 1-2\"", screen);
        Assert.DoesNotContain("Result", screen);
        Assert.Equal(Words("Beginner", 2).Sum(word => word.Length), Board().Length);
    }

    [Fact]
    public void AWrongWordOnlyCostsAMoveAndNeighboursAloneCanBeDrawn()
    {
        StartSignedIn();
        OpenLevel("Beginner", 1);
        string[] words = Words("Beginner", 1);
        // One wrong word counts as a move. The L0 L2 L1 drag jumps over a letter and is neither
        // taken nor counted, so the three words bring Moves to 4 and only 3 stars, with no big
        // star.
        DragWrongWord(words);
        Assert.Contains("WrongSound ~playing~", Screen);
        Do("drag L0 L2 L1");
        Assert.Equal(9, Board().Length);
        foreach (string word in words)
            Drag(word);
        Do("wait 5");
        string screen = Screen;
        Assert.Contains("Quality \"Great!\"", screen);
        Assert.Contains("Moves \"4\"", screen);
        Assert.DoesNotContain("ResultBigStar2", screen);
        Assert.Equal(3, JsonHelper.FromJson<LevelStatus>(PlayerPrefs.GetString("Beginner 1"))[0].starNumber);
    }

    [Fact]
    public void FinishingTheSetsLastLevelAfterALevelListVisitUnlocksTheNextPackage()
    {
        // Nineteen three-star levels unlock level 20. The level is left for the level list and
        // opened again before it is finished; finishing it saves the Expert key and sends a
        // Level_20 event.
        PlayerPrefs.SetString("Beginner 1", Progress(Enumerable.Repeat(3, 19).ToArray()));
        StartSignedIn();
        OpenLevel("Beginner", 20);
        Do("tap Back");
        Do("tap Level20");
        FinishLevel("Beginner", 20);
        Assert.Equal(1, PlayerPrefs.GetInt("Expert"));
        Assert.Contains("Level_20", AppsFlyer.events.Select(e => e.Key));

        // LevelList shows on the result only after WatchAds is tapped (see the last test), so the
        // ad comes first.
        Do("tap WatchAds");
        Do("tap LevelList");
        Do("tap LevelsBack");
        Assert.Contains("Expert (package) [button]", Screen);
    }

    [Fact]
    public void AHintRevealsALetterForHintCoinAndWithTooFewCoinsOpensTheShop()
    {
        StartSignedIn();
        OpenLevel("Beginner", 1);
        string[] words = Words("Beginner", 1);
        // On a fresh install with 0 coins, the first hint still shows the first letter of the
        // first word and takes nothing. The second hint, with too few coins, opens the coin shop
        // and reveals no more.
        Do("tap Hint");
        Assert.Contains("\n        " + words[0][0] + "__\n", Screen);
        Assert.Equal(0, Coins);
        Do("tap Hint");
        string screen = Screen;
        Assert.Contains("CoinShop", screen);
        Assert.Contains("\n        " + words[0][0] + "__\n", screen);
        Assert.Equal(0, Coins);
    }

    [Fact]
    public void WhenNothingIsHiddenAHintTakesNoCoin()
    {
        PlayerPrefs.SetInt("FirstGame", 1);
        PlayerPrefs.SetInt("Coin", 100);
        StartSignedIn();
        OpenLevel("Beginner", 1);
        // The board holds nine letters, so nine hints take 90 of the 100 coins, 10 each. The
        // tenth, with every word shown, takes none, leaving 10.
        for (int i = 0; i < 10; i++)
            Do("tap Hint");
        Assert.Equal(10, Coins);
        string screen = Screen;
        Assert.All(Words("Beginner", 1), word => Assert.Contains("\n        " + word + "\n", screen));
    }

    [Fact]
    public void UndoPutsAWordBackKeepsItsHintLetterAndTheWordMustBeFoundAgain()
    {
        StartSignedIn();
        OpenLevel("Beginner", 1);
        string[] words = Words("Beginner", 1);
        string board = Board();
        // Undo with nothing found leaves the board as it was.
        Do("tap Undo");
        Do("tap Hint");
        Drag(words[0]);
        // Undo puts the found word's letters back in their first places, and its row keeps the
        // hinted letter.
        Do("tap Undo");
        Assert.Equal(board, Board());
        Assert.Contains("\n        " + words[0][0] + "__\n", Screen);

        Drag(words[1]);
        Drag(words[2]);
        Do("wait 5");
        // The two other words alone do not end the level; the undone word must be found again. The
        // move count keeps all four drags, the undone one included.
        Assert.DoesNotContain("Result", Screen);
        Drag(words[0]);
        Do("wait 5");
        Assert.Contains("Moves \"4\"", Screen);
    }

    [Fact]
    public void ResetAndReplayLayAFreshBoardAWorseReplayKeepsTheBestStarsAndEveryThirdFinishShowsAnInterstitial()
    {
        StartSignedIn();
        OpenLevel("Beginner", 1);
        string[] words = Words("Beginner", 1);
        Drag(words[0]);
        DragWrongWord(words);
        // Reset after a word and a wrong move lays all nine letters back and hides all three rows
        // again.
        Do("tap Reset");
        Assert.Equal(9, Board().Length);
        Assert.Contains("\n        ___\n        ___\n        ___\n", Screen);

        // The interstitial events are counted before three finishes: this one and two replays,
        // which together make one interstitial.
        int interstitials = AppsFlyer.events.Count(e => e.Key == "ShowInterstitialAd");
        FinishLevel("Beginner", 1);
        Assert.Contains("Moves \"3\"", Screen);
        for (int i = 0; i < 2; i++)
        {
            Do("tap Replay");
            Assert.Equal(9, Board().Length);
            DragWrongWord(words);
            DragWrongWord(words);
            FinishLevel("Beginner", 1);
        }
        Assert.Equal(interstitials + 1, AppsFlyer.events.Count(e => e.Key == "ShowInterstitialAd"));
        // Each replay takes 5 moves (two wrong, three words) and shows Good!, yet the saved
        // starNumber keeps the 4 of the perfect run.
        Assert.Contains("Quality \"Good!\"", Screen);
        Assert.Equal(4, JsonHelper.FromJson<LevelStatus>(PlayerPrefs.GetString("Beginner 1"))[0].starNumber);
    }

    [Fact]
    public void TheLevelEndAdPaysFiveCoinsThenLevelsAndBackLeadHome()
    {
        StartSignedIn();
        OpenLevel("Beginner", 1);
        FinishLevel("Beginner", 1);
        Assert.DoesNotContain("LevelList", Screen);
        Do("tap WatchAds");
        // The ad adds 5 coins, shown as x 5, to the 10 held at this point.
        Assert.Equal(15, Coins);
        Assert.Contains("ReceiveCoinText \"x 5\"", Screen);
        Do("tap LevelList");
        string screen = Screen;
        // The level list opened from the result shows level 1 scored perfect and level 2 open.
        Assert.Contains("Level1 [button]\n      Stars: Star1 (star), Star2 (star_big), Star3 (star)", screen);
        Assert.Contains("Level2 [button]", screen);

        Do("tap Level2");
        Do("tap Back");
        // Leaving level 2 unfinished keeps level 3 locked, and the back buttons then lead home.
        Assert.Contains("Level3 [locked]", Screen);
        Do("tap LevelsBack");
        Do("tap PackagesBack");
        Assert.Contains("Home", Screen);
    }
}

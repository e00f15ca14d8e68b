/*
 * Plays the home, settings, package and level menus through the host's tap and show commands, and
 * checks what they show against PlayerPrefs. Each test writes any saved progress before
 * StartSignedIn or Scene.Load so that the scene starts with it. Some tests restart the scene
 * partway through to check that a choice survives. Saved progress is built with Progress, whose
 * star list also decides how many levels count as unlocked.
 */
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MusicAndSoundSettingsAreSavedAndAppliedAtTheNextStart()
    {
        // GetTempFileName makes the file, and deleting it at once leaves a fresh path with nothing
        // stored in it for UseFile.
        string file = Path.GetTempFileName();
        File.Delete(file);
        PlayerPrefs.UseFile(file);
        StartSignedIn();
        Do("tap Settings");
        Do("tap Music");
        Do("tap Sound");
        string screen = Screen;
        // One tap on Music and one on Sound turn both off: the menu music stops and neither On
        // mark shows.
        Assert.DoesNotContain("MenuMusic ~playing~", screen);
        Assert.DoesNotContain("MusicOn", screen);
        Assert.DoesNotContain("SoundOn", screen);
        // Save writes the settings into the file, and UseFile opens the same file again, so the
        // restart below runs on what was stored.
        PlayerPrefs.Save();

        PlayerPrefs.UseFile(file);
        Scene.Load();
        Do("tap Settings");
        screen = Screen;
        Assert.DoesNotContain("MenuMusic ~playing~", screen);
        Assert.DoesNotContain("ClickSound ~playing~", screen);
        Assert.DoesNotContain("SoundOn", screen);
        // Music stays off after the restart until it is tapped again, which turns it back on.
        Do("tap Music");
        Assert.Contains("MenuMusic ~playing~", Screen);
        File.Delete(file);
    }

    [Fact]
    public void TheChosenBackgroundShowsItsCheckAndPlayButtonAndIsKept()
    {
        StartSignedIn();
        Do("tap Settings");
        Do("tap Background2");
        string screen = Screen;
        Assert.Contains("Background2Chosen", screen);
        Assert.DoesNotContain("Background1Chosen", screen);
        Assert.Contains("ClickSound ~playing~", screen);
        Do("tap SettingsBack");
        screen = Screen;
        // The home screen takes the second tile and swaps its play button for Play2, and both stay
        // that way after Scene.Load.
        Assert.Contains("MenuBackground (home_tile_2)", screen);
        Assert.Contains("Play2", screen);
        Assert.DoesNotContain("Play1", screen);

        Scene.Load();
        screen = Screen;
        Assert.Contains("MenuBackground (home_tile_2)", screen);
        Assert.DoesNotContain("Play1", screen);
        Do("tap Play2");
        Assert.Contains("Packages", Screen);
    }

    [Fact]
    public void ThePackageListShowsStarTotalsFromSavedProgressAndLocksTheNextPackage()
    {
        // Stars 3, 4 and 1 show as 7 out of 60. A 4 is the big-star mark of a three-star level
        // (see the level list test), so it counts as 3, and 20 levels of 3 stars make 60. Progress
        // unlocks one more level than it has stars for, four here, yet AllLevelNum is 3.
        PlayerPrefs.SetString("Beginner 1", Progress(3, 4, 1));
        StartSignedIn();
        Do("tap Play1");
        string screen = Screen;
        Assert.Contains("BeginnerStars \"7/60\"", screen);
        Assert.Contains("Expert (package_locked) [locked]", screen);
        Assert.Equal(3, PlayerPrefs.GetInt("AllLevelNum"));
        // A locked package does not open its level list.
        Do("tap Expert");
        Assert.DoesNotContain("Levels", Screen);
    }

    [Fact]
    public void APackageOpensWhenTheOneBeforeIsClearedOrItsKeyIsSaved()
    {
        // Nineteen zero-star entries unlock all twenty Beginner levels, since Progress unlocks
        // index 19 too, but clear none. So Expert stays locked even with stars saved for it.
        PlayerPrefs.SetString("Beginner 1", Progress(new int[19]));
        PlayerPrefs.SetString("Expert 1", Progress(2));
        StartSignedIn();
        Do("tap Play1");
        Assert.Contains("Expert (package_locked) [locked]", Screen);

        // With every Beginner level at one star, going back and opening the package list again,
        // without a restart, unlocks Expert and shows its 2 stars.
        PlayerPrefs.SetString("Beginner 1", Progress(Enumerable.Repeat(1, 20).ToArray()));
        Do("tap PackagesBack");
        Do("tap Play1");
        Assert.Contains("ExpertStars \"2/60\"", Screen);

        // With Beginner emptied, the saved Expert key alone keeps the package open after a
        // restart.
        PlayerPrefs.SetString("Beginner 1", Progress());
        PlayerPrefs.SetInt("Expert", 1);
        Scene.Load();
        Do("tap Play1");
        Assert.Contains("Expert (package) [button]", Screen);
    }

    [Fact]
    public void TheLevelListShowsLocksStarsAndTheBigStar()
    {
        PlayerPrefs.SetString("Beginner 1", Progress(4, 2));
        StartSignedIn();
        Do("tap Play1");
        Do("tap Beginner");
        string screen = Screen;
        Assert.Contains("Title \"Beginner\"", screen);
        // Level 1's 4 shows three stars with the middle one big, and level 2's 2 shows two. Level
        // 3 is unlocked by Progress but has no stars. Level 4, beyond it, is locked and does not
        // open on a tap.
        Assert.Contains("Level1 [button]\n      Stars: Star1 (star), Star2 (star_big), Star3 (star)", screen);
        Assert.Contains("Level2 [button]\n      Stars: Star1 (star), Star2 (star), Star3 (star_empty)", screen);
        Assert.Contains("Level3 [button]\n      Stars: Star1 (star_empty), Star2 (star_empty), Star3 (star_empty)", screen);
        Assert.Contains("Level4 [locked]: Lock", screen);
        Do("tap Level4");
        Assert.DoesNotContain("GameTop", Screen);
        Do("tap LevelsBack");
        Do("tap PackagesBack");
        Assert.Contains("Home", Screen);
    }
}

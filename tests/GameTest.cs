using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using EasyMobile;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test begins as a fresh install (empty PlayerPrefs, nothing paid) and plays the scene that
/// the host builds with the host's own commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        PlayerPrefs.UseFile(null);
    }

    public void Dispose()
    {
        foreach (var product in typeof(EM_IAPConstants).GetFields())
            InAppPurchasing.SetPaidForTest((string)product.GetValue(null), false);
    }

    protected static int Coins => PlayerPrefs.GetInt("Coin");

    protected static string Screen => Do("show");

    protected static string Do(string command)
    {
        string output = Program.Do(command);
        Assert.DoesNotContain("Exception", output);
        return output;
    }

    /// <summary>
    /// Starts the game with today's sign-in reward already taken, so that its dialog stays shut.
    /// </summary>
    protected static void StartSignedIn()
    {
        PlayerPrefs.SetString("Reward_day_0", DateTime.Now.ToString());
        Scene.Load();
    }

    protected static void OpenLevel(string package, int level)
    {
        Do("tap Play1");
        Do("tap " + package);
        Do("tap Level" + level);
    }

    protected static string[] Words(string package, int level) => File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Levels", package + ".txt"))[level - 1].Split(',')[1].Split(' ');

    /// <summary>
    /// The board's letters in the order of their names L0, L1...
    /// </summary>
    protected static string Board() => string.Concat(Regex.Matches(Screen, @"\bL(\d+) (\S)").OrderBy(match => int.Parse(match.Groups[1].Value)).Select(match => match.Groups[2].Value));

    /// <summary>
    /// Drags across the letters of text where they stand one after another on the board.
    /// </summary>
    protected static void Drag(string text)
    {
        int at = Board().IndexOf(text);
        Assert.True(at >= 0, text + " is not on the board");
        Do("drag " + string.Join(" ", Enumerable.Range(at, text.Length).Select(i => "L" + i)));
    }

    /// <summary>
    /// Three letters in a row on the board that make none of the level's words: a wrong move.
    /// </summary>
    protected static void DragWrongWord(string[] words)
    {
        string board = Board();
        Drag(Enumerable.Range(0, board.Length - 2).Select(i => board.Substring(i, 3)).First(text => !words.Contains(text)));
    }

    protected static void FinishLevel(string package, int level)
    {
        foreach (string word in Words(package, level))
            Drag(word);
        Do("wait 5");
    }

    protected static string Progress(params int[] starNumbers) => "{\"Items\":[" + string.Join(",", Enumerable.Range(0, 20).Select(i => "{\"unlock\":" + (i <= starNumbers.Length ? 1 : 0) + ",\"starNumber\":" + (i < starNumbers.Length ? starNumbers[i] : 0) + ",\"moveRecord\":0}")) + "]}";
}

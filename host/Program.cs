// The start: does Unity's part for a player at a terminal. It loads the scene, reads commands, passes
// taps and drags to the game as Unity's input does, runs the frames and draws the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ALSAFEN;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Program
    {
        private const string Commands = "Commands: show, tap NAME, drag A B C, wait SECONDS, quit";

        public static void Main()
        {
            Console.OutputEncoding = Encoding.UTF8;
            PlayerPrefs.UseFile(Environment.GetEnvironmentVariable("ALSAFEN_PREFS") ?? "PlayerPrefs.json");
            Scene.Load();
            Console.WriteLine(Commands);
            Console.Write(Do("show"));
            for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
                Console.Write(Do(line));
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Runs one command, then one frame, and returns what was printed meanwhile.
        /// </summary>
        public static string Do(string line)
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                switch (words.FirstOrDefault())
                {
                    case "show":
                        foreach (GameObject root in Engine.Roots.ToArray())
                            Draw(root.transform, 0);
                        break;
                    case "tap" when words.Length == 2:
                        Tap(words[1]);
                        break;
                    case "drag" when words.Length > 1:
                        Drag(words.Skip(1).ToArray());
                        break;
                    case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                        for (float end = Time.time + seconds; Time.time < end;)
                            Engine.Frame();
                        break;
                    default:
                        Console.WriteLine("Unknown command: " + line + ". " + Commands);
                        break;
                }
                Engine.Frame();
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception: " + (e.InnerException ?? e));
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        /// <summary>
        /// The active object so named; of several, the last drawn, which lies on top.
        /// </summary>
        public static GameObject Find(string name) => Engine.Roots.SelectMany(root => root.transform.GetComponentsInChildren<Transform>()).LastOrDefault(transform => transform.name == name)?.gameObject;

        /// <summary>
        /// A press and a release: a button's onClick when it takes taps, else the mouse messages.
        /// </summary>
        private static void Tap(string name)
        {
            GameObject target = Find(name);
            if (target == null)
            {
                Console.WriteLine("There is no " + name + " on the screen.");
                return;
            }
            ClickedButton pressedLook = target.GetComponent<ClickedButton>();
            if (pressedLook != null)
                pressedLook.Pressed();
            Button button = target.GetComponent<Button>();
            if (button == null)
            {
                target.SendMessage("OnMouseDown");
                target.SendMessage("OnMouseUp");
            }
            else if (button.enabled && button.interactable)
                button.onClick.Invoke();
            else
                Console.WriteLine(name + " is locked.");
            if (pressedLook != null)
                pressedLook.Released();
        }

        /// <summary>
        /// A finger down on the first letter, across the others, and up, as Unity sends them.
        /// </summary>
        private static void Drag(string[] names)
        {
            GameObject[] letters = names.Select(Find).ToArray();
            if (letters.Any(letter => letter == null))
            {
                Console.WriteLine("There is no " + names[Array.FindIndex(letters, letter => letter == null)] + " on the screen.");
                return;
            }
            letters[0].SendMessage("OnMouseDown");
            foreach (GameObject letter in letters.Skip(1))
                letter.SendMessage("OnMouseEnter");
            letters[0].SendMessage("OnMouseUp");
        }

        /// <summary>
        /// One line an active object: name, text, sprites, button state and sound. Children that
        /// have no children of their own share their parent's line; the board and the minimap are
        /// drawn as grids.
        /// </summary>
        private static void Draw(Transform transform, int depth)
        {
            if (!transform.gameObject.activeInHierarchy)
                return;
            Console.Write(new string(' ', depth * 2) + Describe(transform.gameObject));
            var children = new List<Transform>();
            for (int i = 0; i < transform.childCount; i++)
                if (transform.GetChild(i).gameObject.activeInHierarchy)
                    children.Add(transform.GetChild(i));
            if (children.Any(child => child.GetComponent<SpriteRenderer>() != null))
                Grid(children, depth);
            else if (children.Count > 0 && children.All(child => child.childCount == 0))
                Console.WriteLine(": " + string.Join(", ", children.Select(child => Describe(child.gameObject))));
            else
            {
                Console.WriteLine();
                foreach (Transform child in children)
                    Draw(child, depth + 1);
            }
        }

        /// <summary>
        /// Sprites in the world, the board's and the minimap's, by their positions: a line a row,
        /// from the top, each cell in its column; a letter hides the empty block under it.
        /// </summary>
        private static void Grid(List<Transform> cells, int depth)
        {
            Console.WriteLine();
            Dictionary<Transform, string> drawn = cells.ToDictionary(cell => cell, cell =>
                cell.GetComponent<LetterScript>() != null ? cell.name + " " + cell.GetComponent<SpriteRenderer>().sprite.name
                : cell.GetComponent<MiniLetterScript>() != null ? Letter(cell.GetComponentsInChildren<SpriteRenderer>().ElementAtOrDefault(1)) : ".");
            int width = drawn.Values.Max(cell => cell.Length);
            width += width > 1 ? 2 : 0;
            List<double> columns = cells.Select(cell => Math.Round(cell.localPosition.x, 2)).Distinct().OrderBy(x => x).ToList();
            foreach (var row in cells.GroupBy(cell => Math.Round(cell.localPosition.y, 2)).OrderByDescending(row => row.Key))
            {
                string[] line = Enumerable.Repeat(new string(' ', width), columns.Count).ToArray();
                foreach (Transform cell in row.OrderBy(cell => drawn[cell].Length))
                    line[columns.IndexOf(Math.Round(cell.localPosition.x, 2))] = drawn[cell].PadRight(width);
                Console.WriteLine((new string(' ', depth * 2 + 2) + string.Concat(line)).TrimEnd());
            }
        }

        private static string Letter(SpriteRenderer renderer) => renderer != null && renderer.enabled && renderer.sprite != null ? renderer.sprite.name : "_";

        private static string Describe(GameObject gameObject)
        {
            var parts = new List<string> { gameObject.name };
            Text label = gameObject.GetComponent<Text>();
            if (label != null && !string.IsNullOrEmpty(label.text))
                parts.Add("\"" + label.text + "\"");
            Image image = gameObject.GetComponent<Image>();
            if (image != null && image.sprite != null)
                parts.Add("(" + image.sprite.name + ")");
            SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
            if (renderer != null && renderer.enabled && renderer.sprite != null)
                parts.Add("(" + renderer.sprite.name + ")");
            Button button = gameObject.GetComponent<Button>();
            if (button != null)
                parts.Add(button.enabled && button.interactable ? "[button]" : "[locked]");
            AudioSource audio = gameObject.GetComponent<AudioSource>();
            if (audio != null && audio.isPlaying)
                parts.Add("~playing~");
            return string.Join(" ", parts);
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace ALSAFEN
{
    /// <summary>
    /// A letter block on the board; a finger draws a string across neighbouring letters
    /// </summary>
    public class LetterScript : MonoBehaviour
    {
        //the letters of the string being drawn, in order
        private static readonly List<LetterScript> drawnLetters = new List<LetterScript>();

        public static List<LetterScript> DrawnLetters => drawnLetters;

        public char Alphabet { get; private set; }

        /// <summary>
        /// the cell of orderOfLetters where the letter stands
        /// </summary>
        public OrderOfLetters Cell { get; set; }

        public void SetUp(char alphabet, Sprite sprite)
        {
            Alphabet = alphabet;
            GetComponent<SpriteRenderer>().sprite = sprite;
        }

        private void OnMouseDown()
        {
            drawnLetters.Clear();
            drawnLetters.Add(this);
            ShowDrawingString();
        }

        /// <summary>
        /// Adds the letter when it stands next to the last one and is not chosen yet
        /// </summary>
        private void OnMouseEnter()
        {
            if (drawnLetters.Count == 0 || drawnLetters.Contains(this))
                return;
            OrderOfLetters last = drawnLetters[drawnLetters.Count - 1].Cell;
            if (Mathf.Abs(last.coordinate_X - Cell.coordinate_X) + Mathf.Abs(last.coordinate_Y - Cell.coordinate_Y) != 1)
                return;
            drawnLetters.Add(this);
            if (GameManager.Instance.SFXStatus == 1)
                SoundManager.Instance.sfxBlockDrag.Play();
            ShowDrawingString();
        }

        private void OnMouseUp()
        {
            if (drawnLetters.Count == 0)
                return;
            GameManager.Instance.CheckResults(DrawingString());
            drawnLetters.Clear();
            ShowDrawingString();
        }

        private static string DrawingString()
        {
            return new string(drawnLetters.ConvertAll(letter => letter.Alphabet).ToArray());
        }

        private static void ShowDrawingString()
        {
            GameManager.Instance.drawingStringTxt.text = DrawingString();
        }
    }
}

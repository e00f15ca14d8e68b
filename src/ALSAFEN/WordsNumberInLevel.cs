using System;
using UnityEngine;

namespace ALSAFEN
{
    /// <summary>
    /// Special object holding all informations of group_displayer and responsible for determining the size of a letter block in a level, once player level up, he might need to play a new group
    /// </summary>
    [CreateAssetMenu(fileName = "New Words Group", menuName = "Words Group")]
    public class WordsNumberInLevel : ScriptableObject
    {
        /// <summary>
        /// Determine vertical distance from a block to another
        /// Normal used: 1.54
        /// </summary>
        public float verticalAxisDistance = 1.54f;

        /// <summary>
        /// Determine horizontal distance from a block to another
        /// Normal used: 1.42
        /// </summary>
        public float horizontalAxisDistance = 1.42f;

        /// <summary>
        /// Determine vertical and horizontal distance from a mini block to another
        /// Normal used: 0.58f
        /// </summary>
        public float miniEmptyBlockDistance = 0.58f;

        /// <summary>
        /// Empty block's prefab in the map
        /// </summary>
        public GameObject emptyBlockLetterPrefab;

        /// <summary>
        /// Block holding a faded letter in the map
        /// </summary>
        public GameObject letterBlockPrefab;

        /// <summary>
        /// Empty block's prefab in minimap
        /// </summary>
        public GameObject miniEmptyBlockPrefab;

        /// <summary>
        /// Outside sprite of an empty-block in minimap
        /// </summary>
        public Sprite miniOutsideSprite;

        /// <summary>
        /// Inside sprite of an empty-block in minimap
        /// </summary>
        public Sprite miniInsideSprite;

        /// <summary>
        /// The order of blocks should be put going forward in the map
        /// </summary>
        public OrderOfLetters[] orderOfLetters;

        /// <summary>
        /// Store the list of words of a level
        /// </summary>
        public Words[] listOfWords;

        /// <summary>
        /// Store the list of letters of a level
        /// </summary>
        public Letter[] listOfLetters;

        /// <summary>
        /// The text content from level_x.json file
        /// </summary>
        public string textLod;
    }

    /// <summary>
    /// The order of a letter going forward in the map
    /// </summary>
    [Serializable]
    public class OrderOfLetters
    {
        /// <summary>
        /// X-axis coordinate
        /// </summary>
        public float coordinate_X;
        /// <summary>
        /// Y-axis coordinate
        /// </summary>
        public float coordinate_Y;
    }

    /// <summary>
    /// Store the list of words of a level
    /// </summary>
    [Serializable]
    public class Words
    {
        /// <summary>
        /// The content of a word
        /// </summary>
        public string content;
    }

    /// <summary>
    /// Store the list of letters of a level
    /// </summary>
    [Serializable]
    public class Letter
    {
        /// <summary>
        /// Store original position of a letter
        /// </summary>
        public LETTER alphabet;

        /// <summary>
        /// Sprite of a letter
        /// </summary>
        public Sprite sprite;

        /// <summary>
        /// Mask field alphabet
        /// </summary>
        public string Alphabet => alphabet.ToString();
    }
}

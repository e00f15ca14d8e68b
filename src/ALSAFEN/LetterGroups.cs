using System;
using UnityEngine;

namespace ALSAFEN
{
    /// <summary>
    /// Class for letters section in-game, only show 1 group at a time
    /// </summary>
    [Serializable]
    public class LetterGroups
    {
        //first word list in level's json file
        public WordsNumberInLevel wordsNumberInLevel;

        //main section of 1 group
        public Transform mainSectionTransform;

        //minimap section of 1 group
        public Transform miniSectionTransform;
    }
}

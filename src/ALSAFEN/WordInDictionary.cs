using System;
using System.Collections.Generic;
using UnityEngine;

namespace ALSAFEN
{
    /// <summary>
    /// Word class for the in-game Dictionary
    /// </summary>
    [Serializable]
    public class WordInDictionary
    {
        /// <summary>
        /// store the content of the whole word
        /// </summary>
        public string content;

        /// <summary>
        /// store order of letters showed on HintBar
        /// </summary>
        public byte[] hintList;
    }
}

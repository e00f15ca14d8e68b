using System.Collections.Generic;
using UnityEngine;

namespace ALSAFEN
{
    /// <summary>
    /// The class takes the record of all actions about LetterScript
    /// Instance of the class would be added to a stack in GameManager and releated to Undo button
    /// </summary>
    public class UndoAction
    {
        /// <summary>
        /// Save all records of LetterScript
        /// </summary>
        public List<LetterScript> letters;

        /// <summary>
        /// Save all records of Mini LetterScript
        /// </summary>
        public List<MiniLetterScript> miniLetters;
    }
}

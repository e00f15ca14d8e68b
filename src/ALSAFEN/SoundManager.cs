using UnityEngine;

namespace ALSAFEN
{
    /// <summary>
    /// All sound effects description
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        /// <summary>
        /// Static instance of SoundManager
        /// </summary>
        public static SoundManager Instance { get; private set; }

        /// <summary>
        /// Background music in menu
        /// </summary>
        public AudioSource menuBG;

        /// <summary>
        /// Background music in ingame screen
        /// </summary>
        public AudioSource ingameBG;

        /// <summary>
        /// Sound effect when clicking a button
        /// </summary>
        public AudioSource btnClick;

        /// <summary>
        /// Sound effect when player tap to play
        /// </summary>
        public AudioSource btnPlay;

        /// <summary>
        /// Sound effect when hint which does not show on HintBar
        /// Showing a new Arabic letter
        /// </summary>
        public AudioSource btnHint;

        /// <summary>
        /// Sound effect when a letter is draged around
        /// </summary>
        public AudioSource sfxBlockDrag;

        /// <summary>
        /// Sound effect indicating a wrong answer
        /// </summary>
        public AudioSource sfxWrongAnswer;

        /// <summary>
        /// Sound effect when finishing a WordList
        /// </summary>
        public AudioSource sfxWordlistComplete;

        /// <summary>
        /// Sound effect when a letter is dropped (reset position)
        /// </summary>
        public AudioSource sfxFontDown;

        /// <summary>
        /// Sound effect when tweening stars
        /// </summary>
        public AudioSource sfxGradeStar;

        /// <summary>
        /// The first instance wins. A later one destroys its whole GameObject, along with any other
        /// components on it.
        /// </summary>
        private void Awake()
        {
            // Instance stays null until some SoundManager has run Awake, so callers in earlier
            // Awake methods can get null.
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}

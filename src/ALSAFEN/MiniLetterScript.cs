using UnityEngine;

namespace ALSAFEN
{
    /// <summary>
    /// Related to the UI MiniBlockLetter - texts at the top right corner
    /// </summary>
    public class MiniLetterScript : MonoBehaviour
    {
        //the animation of minimap letter
        [SerializeField]
        private Animation anim;

        //the sprite component represents the empty block which has already been sized in the map, in which is a empty object with a sprite
        private SpriteRenderer letterBlockSprite;
        /// <summary>
        /// Found through SpriteIsNull, so it stays null until SetLetterSprite or
        /// PlayResultAnimation calls it.
        /// </summary>
        private SpriteRenderer letterSprite;

        public char Alphabet { get; set; }

        /// <summary>
        /// signal to identify whether letter is for hint or not
        /// </summary>
        public bool IsHint
        { get; set; }

        private void OnEnable()
        {
            // Clear the hint flag each time the object is enabled, so the letter starts as a
            // normal letter.
            this.IsHint = false;
        }

        /// <summary>
        /// ensure that sprites are not nulled
        /// </summary>
        private void SpriteIsNull()
        {
            if (letterSprite == null)
            {
                // GetComponentsInChildren lists this object's own renderer first, so index 1 is
                // the first child renderer. At least two renderers are needed.
                letterSprite = GetComponentsInChildren<SpriteRenderer>()[1];
            }

            if (letterBlockSprite == null)
            {
                letterBlockSprite = GetComponent<SpriteRenderer>();
            }
        }

        /// <summary>
        /// Show the letter and set up its sprite
        /// </summary>
        /// <param name="sprite">the minimap sprite of letter</param>
        public void SetLetterSprite(Sprite sprite)
        {
            SpriteIsNull();
            letterSprite.sprite = sprite;
        }

        /// <summary>
        /// Sparkling effect for hint button when player does not have enough memories to set the answer
        /// </summary>
        public void PlayHintAnimation()
        {
            anim.Play(ConstantsInGame.Hint_Anim);
        }

        /// <summary>
        /// Set up the invisibilty of letter and black block
        /// Appear with small animation
        /// </summary>
        /// <param name="delayTime">The delay time to pronounce</param>
        public void PlayResultAnimation(float delayTime)
        {
            // Hint letters stay visible during the delay; other letters are hidden until
            // PlayResult shows them again.
            if (!IsHint)
            {
                SpriteIsNull();
                letterBlockSprite.enabled = false;
                letterSprite.enabled = false;
            }
            // Invoked by name, so renaming PlayResult stops it being called, with no compile
            // error.
            Invoke("PlayResult", delayTime);
        }

        /// <summary>
        /// Show up then playx the reslut animation
        /// </summary>
        private void PlayResult()
        {
            if (!IsHint)
            {
                letterBlockSprite.enabled = true;
                letterSprite.enabled = true;
            }

            anim.Play(ConstantsInGame.Result_Anim);
        }
    }
}

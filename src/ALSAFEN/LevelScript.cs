using UnityEngine;
using UnityEngine.UI;

namespace ALSAFEN
{
    /// <summary>
    /// Handle every son button in Package
    /// </summary>
    public class LevelScript : MonoBehaviour
    {
        private GameManager gameManager;

        /// <summary>
        /// the button of the script
        /// </summary>
        public Button button;

        /// <summary>
        /// array of sprite stars for displaying stars
        /// </summary>
        public Image[] stars;

        /// <summary>
        /// visibility of lock icon
        /// </summary>
        public GameObject lockIcon;

        /// <summary>
        /// empty star image
        /// </summary>
        public Sprite emptyStar;

        /// <summary>
        /// normal star image
        /// </summary>
        public Sprite normalStar;

        /// <summary>
        /// big star image - mythical score
        /// </summary>
        public Sprite bigStar;

        //the group of letter for the level
        private CURRENTGROUP group;

        //the content from json file
        private string content;

        /// <summary>
        /// gameManager is set only here, so PrepareToPlay must not run before Start.
        /// </summary>
        private void Start()
        {
            gameManager = GameManager.Instance;
        }

        /// <summary>
        /// set up the information for Level_Button
        /// </summary>
        /// <param name="isUnlocked">0: locked; 1: unlocked</param>
        /// <param name="starNumber">star score</param>
        /// <param name="group">the group of letter for the level</param>
        /// <param name="content">the content of the json file</param>
        public void SetUp(int isUnlocked, int starNumber, CURRENTGROUP group, string content)
        {
            UpdateInformation(isUnlocked, starNumber);
            this.group = group;
            this.content = content;
        }

        /// <summary>
        /// load to InGameScene
        /// </summary>
        /// <param name="level">order's level in the Package</param>
        public void PrepareToPlay(int level)
        {
            gameManager.StartLevel(group, content, level);
        }

        /// <summary>
        /// update information about the button
        /// </summary>
        /// <param name="isUnlocked"0: locked; 1: unlocked</param>
        /// <param name="starNumber"mark of the level</param>
        public void UpdateInformation(int isUnlocked, int starNumber)
        {
            // Reset every star first so a repeated call keeps no earlier sprite. SetNativeSize
            // also undoes the larger size a big star set.
            for (int i = stars.Length - 1; i >= 0; --i)
            {
                stars[i].sprite = emptyStar;
                stars[i].SetNativeSize();
            }

            // Only 0 counts as locked; any other value unlocks the button.
            if (isUnlocked == 0)
            {
                //if level_button is locked
                button.interactable = false;
                // All stars are hidden through the first star's parent, so they must share one
                // parent.
                stars[0].transform.parent.gameObject.SetActive(false);
                lockIcon.SetActive(true);
            }
            else
            {
                //if level_button is unlocked
                button.interactable = true;
                stars[0].transform.parent.gameObject.SetActive(true);
                lockIcon.SetActive(false);

                // Scores 0 to 3 fill that many stars from the left, so stars needs at least three
                // images.
                if (starNumber < 4)
                {
                    for (int i = 0; i < starNumber; ++i)
                    {
                        stars[i].sprite = normalStar;
                    }
                }
                else
                {
                    // Any score of 4 or more is the mythical score: two normal stars with a big
                    // one in the middle.
                    stars[0].sprite = stars[2].sprite = normalStar;
                    stars[1].sprite = bigStar;
                    stars[1].SetNativeSize();
                }
            }
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

namespace ALSAFEN
{
    /// <summary>
    /// Handle every son button of Package's content
    /// </summary>
    public class Package : MonoBehaviour
    {
        private GameManager gameManager;

        /// <summary>
        /// Whether the package is unlocked
        /// </summary>
        public bool packageIsUnlocked;
        [Header("UI")]
        public Button button;
        public GameObject scoreBg;
        public GameObject lockIcon;
        public Text scoreTxt;
        public string packageLabel;
        public string levelsLabel;
        public Sprite spriteNormal;
        public Sprite spriteDiasbled;

        public LevelContent[] levelContents;
        private LevelStatus[] levelStatus;

        /// <summary>
        /// Level content
        /// </summary>
        public TextAsset LevelText;

        /// <summary>
        /// False whenever packageIsUnlocked is false, even if saved prefs unlocked the package.
        /// Only otherwise is levelStatus read, and only LoadData fills it.
        /// </summary>
        public bool IsClearance => packageIsUnlocked && levelStatus[levelStatus.Length - 1].starNumber >= 1;

        /// <summary>
        /// Format the json file
        /// </summary>
        private void Awake()
        {
            if (LevelText != null)
            {
                // Strip carriage returns so lines ending in CRLF leave no stray character in the
                // content field.
                string text = LevelText.text.Replace("\r", string.Empty);
                string[] levelByGroups = text.Split('\n');
                LevelContent[] levelContents = new LevelContent[levelByGroups.Length];

                for (int i = 0; i < levelByGroups.Length; i++)
                {
                    // Each line must read "group,content", for example "1,xyz" gives G_4 and
                    // "xyz". An empty line, including one after a final newline, makes int.Parse
                    // throw.
                    string[] content = levelByGroups[i].Split(',');
                    levelContents[i] = new LevelContent();
                    levelContents[i].group = (CURRENTGROUP)int.Parse(content[0]);
                    levelContents[i].content = content[1];
                }

                // Replaces the inspector-assigned array only when a level file is set.
                this.levelContents = levelContents;
            }
        }

        private void Start()
        {
            gameManager = GameManager.Instance;
        }

        /// <summary>
        /// has to be recheck because the package's scene might be reset if player navigate to MenuScene
        /// </summary>
        public void CheckLockInfo(ref int allLevelNum)
        {
            if (!packageIsUnlocked)
            {
                // A nonzero value under packageLabel means the package was unlocked earlier.
                if (PlayerPrefs.GetInt(packageLabel, 0) == 0)
                {
                    button.interactable = false;
                    scoreBg.SetActive(false);
                    lockIcon.SetActive(true);
                    button.GetComponent<Image>().sprite = spriteDiasbled;
                }
                else
                {
                    button.interactable = true;
                    scoreBg.SetActive(true);
                    lockIcon.SetActive(false);
                    button.GetComponent<Image>().sprite = spriteNormal;
                    LoadData(ref allLevelNum);
                }
            }
            else
            {
                button.interactable = true;
                scoreBg.SetActive(true);
                lockIcon.SetActive(false);
                button.GetComponent<Image>().sprite = spriteNormal;
                LoadData(ref allLevelNum);
            }
        }

        /// <summary>
        /// Reload data from PlayerPrefs
        /// </summary>
        /// <param name="allLevelNum">Amount of levels have >= 1 star</param>
        private void LoadData(ref int allLevelNum)
        {
            string str = PlayerPrefs.GetString(levelsLabel, string.Empty);
            // Overrides the inspector value: 20 levels give 60 stars.
            maxStart = maxLevel * 3;

            if (str == string.Empty)
            {
                //there is no saved data
                levelStatus = new LevelStatus[maxLevel];
                // With no save, only the first level is unlocked and every level has 0 stars.
                levelStatus[0] = new LevelStatus(1);
                for (int i = 1; i < maxLevel; ++i)
                {
                    levelStatus[i] = new LevelStatus(0);
                }

                scoreTxt.text = "0/" + maxStart.ToString();

                curStart = 0;
            }
            else
            {
                levelStatus = JsonHelper.FromJson<LevelStatus>(str);
                int curNum = 0;
                // Loops over the saved array's length, which can differ from maxLevel.
                for (int i = 0; i < levelStatus.Length; ++i)
                {
                    // A mythical score of 4 counts as 3 so the total stays within maxStart; scores
                    // 3, 4 and 1 give 7.
                    curNum += (levelStatus[i].starNumber == 4) ? 3 : levelStatus[i].starNumber;
                    if (levelStatus[i].starNumber >= 1)
                    {
                        // Counts levels with at least one star, across all loaded packages.
                        allLevelNum += 1;
                    }
                }

                scoreTxt.text = curNum + "/" + maxStart.ToString();

                curStart = curNum;
            }
        }

        public int maxStart = 60;
        public int maxLevel = 20;

        private int curStart;

        /// <summary>
        /// Load the PackageScene
        /// </summary>
        public void PackageButton_Onclick()
        {
            gameManager.PackageButton_Onclick(packageLabel, levelsLabel, levelStatus, levelContents);
        }
    }

    /// <summary>
    /// Status of a level's button in the menu
    /// </summary>
    [System.Serializable]
    public class LevelStatus
    {
        /// <summary>
        /// unlock uses 0 for locked. starNumber ranges 0 to 3, and 4 means the mythical score.
        /// </summary>
        public int unlock;
        public int starNumber;
        public int moveRecord;

        public LevelStatus(int unlock)
        {
            this.unlock = unlock;
        }
    }

    /// <summary>
    /// Content of level consisting of group and word
    /// </summary>
    [System.Serializable]
    public class LevelContent
    {
        /// <summary>
        /// determine the blocks' size of letters in a level
        /// </summary>
        public CURRENTGROUP group;

        /// <summary>
        /// content of words in a level
        /// </summary>
        public string content;
    }
}

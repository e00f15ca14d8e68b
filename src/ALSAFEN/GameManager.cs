/*
 * Runs the whole game from one scene-wide singleton: menu screens, sound and background settings,
 * the level flow, scoring, coins, ads and purchases. A package button hands over its level arrays.
 * StartLevel splits the level text into target words and has the LevelGenerator build the board.
 * Each drawn word comes back through CheckResults, which counts moves and found words. Once every
 * word is found, the Finishing coroutine grades stars, unlocks the next level or package and saves
 * the level array as JSON in PlayerPrefs. The coin balance lives in the coin field and is mirrored
 * to PlayerPrefs and both coin labels, while ad rewards are routed through the isGameManagerAds
 * and isCompleted flags.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

namespace ALSAFEN
{
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the first instance's Awake; any later GameManager destroys its own GameObject.
        /// </summary>
        public static GameManager Instance { get; private set; }

        /// <summary>
        /// A hint handler returns true only when it actually applied a hint; HintBtn_Onclick
        /// charges coins only in that case.
        /// </summary>
        public delegate bool Hint();
        public event Hint OnHint;

        /// <summary>
        /// Raised by CheckResults with the drawn word whenever it matches one of the level's target
        /// words.
        /// </summary>
        public delegate void ShowResults(string str);
        public event ShowResults OnShowResults;

        /// <summary>
        /// An undo handler returns true when it took back a found word, and UndoBtn_Onclick then
        /// lowers resultNumber by one.
        /// </summary>
        public delegate bool Undo();
        public event Undo OnUndo;

        /// <summary>
        /// Coins paid for the rewarded ad offered on the result board; Finishing sets it to 5 again
        /// before it is shown.
        /// </summary>
        private int resultAdsCoin = 5; // Rewarded ads so tien

        // Get size range of array
        public int[,] G_3_rangeArray = new int[6, 3]
        {
       {0, 1, 2 },
       {0, 2, 1 },
       {1, 0, 2 },
       {1, 2, 0 },
       {2, 0, 1 },
       {2, 1, 0 }
        };
        /// <summary>
        /// Eight rows, each an ordering of the indices 0 to 3; G_3_rangeArray holds all six
        /// orderings of 0 to 2.
        /// </summary>
        public int[,] G_4_rangeArray = new int[8, 4]
        {
       { 0, 1, 2, 3 },
       { 0, 3, 2, 1 },

       { 1, 0, 3, 2 },
       { 1, 2, 3, 0 },

       { 2, 3, 0, 1 },
       { 2, 1, 0, 3 },

       { 3, 0, 1, 2 },
       { 3, 2, 1, 0 }
        };
        /// <summary>
        /// Rows of seven columns, with every value between 0 and 6; the size is inferred from the
        /// initializer.
        /// </summary>
        public int[,] G_7_rangeArray = new int[,] {
       { 0, 1, 2, 3, 4, 5, 6 },
       { 1, 0, 2, 3, 4, 5, 6 },
       { 2, 0, 1, 6, 5, 4, 3 },
       { 6, 0, 1, 2, 3, 4, 5 },
       { 0, 3, 4, 5, 6, 1, 2 },
       { 6, 5, 4, 0, 1, 2, 3 },
       { 3, 0, 2, 1, 6, 5, 4 },
       { 0, 1, 6, 5, 4, 3, 2 },
       { 0, 2, 1, 6, 5, 4, 3 },
       { 0, 2, 3, 4, 5, 6, 1 },
       { 0, 3, 2, 1, 6, 5, 4 },
       { 0, 6, 5, 4, 3, 2, 1 },
       { 0, 4, 3, 2, 1, 6, 5 },
       { 0, 4, 5, 6, 1, 2, 3 },
       { 0, 5, 4, 3, 2, 1, 6 },
       { 0, 5, 6, 1, 2, 3, 4 },
       { 0, 6, 1, 2, 3, 4, 5 },
       { 1, 6, 0, 5, 4, 3, 2 },
       { 1, 0, 6, 5, 4, 3, 2 },
       { 1, 2, 0, 3, 4, 5, 6 },
       { 1, 2, 0, 6, 5, 4, 3 },
       { 1, 2, 3, 0, 4, 5, 6 },
       { 1, 2, 3, 0, 6, 5, 4 },
       { 6, 5, 0, 4, 3, 2, 1 },
       { 1, 2, 3, 4, 0, 5, 6 },
       { 1, 2, 3, 4, 0, 6, 5 },
       { 1, 2, 3, 4, 5, 0, 6 },
       { 1, 2, 3, 4, 5, 6, 0 },
       { 1, 6, 0, 2, 3, 4, 5 },
       { 6, 5, 4, 3, 2, 1, 0 },
       { 1, 6, 5, 0, 2, 3, 4 },
       { 1, 6, 5, 0, 4, 3, 2 },
       { 1, 6, 5, 4, 0, 2, 3 },
       { 1, 6, 5, 4, 0, 3, 2 },
       { 1, 6, 5, 4, 3, 0, 2 },
       { 1, 6, 5, 4, 3, 2, 0 },
       { 2, 0, 3, 4, 5, 6, 1 },
       { 2, 1, 0, 3, 4, 5, 6 },
       { 2, 1, 0, 6, 5, 4, 3 },
       { 2, 1, 6, 0, 3, 4, 5 },
       { 2, 1, 6, 0, 5, 4, 3 },
       { 5, 6, 1, 2, 3, 4, 0 },
       { 2, 1, 6, 5, 0, 3, 4 },
       { 2, 1, 6, 5, 0, 4, 3 },
       { 2, 1, 6, 5, 4, 0, 3 },
       { 2, 1, 6, 5, 4, 3, 0 },
       { 2, 3, 0, 1, 6, 5, 4 },
       { 2, 3, 0, 4, 5, 6, 1 },
       { 2, 3, 4, 0, 1, 6, 5 },
       { 2, 3, 4, 0, 5, 6, 1 },
       { 2, 3, 4, 5, 0, 1, 6 },
       { 2, 3, 4, 5, 0, 6, 1 },
       { 2, 3, 4, 5, 6, 0, 1 },
       { 2, 3, 4, 5, 6, 1, 0 },
       { 3, 0, 4, 5, 6, 1, 2 },
       { 3, 2, 0, 1, 6, 5, 4 },
       { 3, 2, 0, 4, 5, 6, 1 },
       { 3, 2, 1, 0, 4, 5, 6 },
       { 3, 2, 1, 0, 6, 5, 4 },
       { 5, 6, 0, 4, 3, 2, 1 },
       { 3, 2, 1, 6, 0, 4, 5 },
       { 3, 2, 1, 6, 0, 5, 4 },
       { 3, 2, 1, 6, 5, 0, 4 },
       { 3, 2, 1, 6, 5, 4, 0 },
       { 3, 4, 0, 2, 1, 6, 5 },
       { 3, 4, 0, 5, 6, 1, 2 },
       { 3, 4, 5, 0, 2, 1, 6 },
       { 3, 4, 5, 0, 6, 1, 2 },
       { 3, 4, 5, 6, 0, 1, 2 },
       { 3, 4, 5, 6, 0, 2, 1 },
       { 3, 4, 5, 6, 1, 0, 2 },
       { 3, 4, 5, 6, 1, 2, 0 },
       { 4, 0, 3, 2, 1, 6, 5 },
       { 4, 0, 5, 6, 1, 2, 3 },
       { 4, 3, 0, 2, 1, 6, 5 },
       { 4, 3, 0, 5, 6, 1, 2 },
       { 4, 3, 2, 0, 1, 6, 5 },
       { 4, 3, 2, 0, 5, 6, 1 },
       { 4, 3, 2, 1, 0, 5, 6 },
       { 4, 3, 2, 1, 0, 6, 5 },
       { 4, 3, 2, 1, 6, 0, 5 },
       { 4, 3, 2, 1, 6, 5, 0 },
       { 4, 5, 0, 3, 2, 1, 6 },
       { 4, 5, 0, 6, 1, 2, 3 },
       { 4, 5, 6, 0, 1, 2, 3 },
       { 4, 5, 6, 0, 3, 2, 1 },
       { 4, 5, 6, 1, 0, 2, 3 },
       { 4, 5, 6, 1, 0, 3, 2 },
       { 4, 5, 6, 1, 2, 0, 3 },
       { 4, 5, 6, 1, 2, 3, 0 },
       { 5, 0, 4, 3, 2, 1, 6 },
       { 5, 0, 6, 1, 2, 3, 4 },
       { 5, 4, 0, 3, 2, 1, 6 },
       { 5, 4, 0, 6, 1, 2, 3 },
       { 5, 4, 3, 0, 2, 1, 6 },
       { 5, 4, 3, 0, 6, 1, 2 },
       { 5, 4, 3, 2, 0, 1, 6 },
       { 5, 4, 3, 2, 0, 6, 1 },
       { 5, 4, 3, 2, 1, 0, 6 },
       { 5, 4, 3, 2, 1, 6, 0 },
       { 5, 6, 0, 1, 2, 3, 4 },
       { 6, 5, 4, 3, 2, 0, 1 },
       { 5, 6, 1, 0, 2, 3, 4 },
       { 5, 6, 1, 0, 4, 3, 2 },
       { 5, 6, 1, 2, 0, 3, 4 },
       { 5, 6, 1, 2, 0, 4, 3 },
       { 5, 6, 1, 2, 3, 0, 4 },
       { 6, 5, 4, 3, 0, 2, 1 },
       { 6, 0, 5, 4, 3, 2, 1 },
       { 6, 1, 0, 2, 3, 4, 5 },
       { 6, 1, 0, 5, 4, 3, 2 },
       { 6, 1, 2, 0, 3, 4, 5 },
       { 6, 1, 2, 0, 5, 4, 3 },
       { 6, 5, 4, 3, 0, 1, 2 },
       { 6, 1, 2, 3, 0, 4, 5 },
       { 6, 1, 2, 3, 0, 5, 4 },
       { 6, 1, 2, 3, 4, 0, 5 },
       { 6, 1, 2, 3, 4, 5, 0 },
       { 6, 5, 0, 1, 2, 3, 4 },
       { 6, 5, 4, 0, 3, 2, 1 }
   };

        #region field in menu game
        [Header("UI")]
        public GameObject homeUI;
        public GameObject settingsUI;
        public GameObject packageUI;
        public GameObject packageLevelsUI;
        public GameObject lowestTierInGameUI;
        public GameObject highestTierInGameUI;
        public GameObject fadeImgUI;
        public GameObject resultBoardUI;
        public GameObject coinShopUI;
        public GameObject detailUI;
        /// <summary>
        /// Instantiated on demand from Resources, and used as the "already open" guard for the
        /// lucky dialog.
        /// </summary>
        private GameObject luckyUI;
        private GameObject signInUI;
        private GameObject subscriptionUI;
        /// <summary>
        /// The small lucky button spawned during play by CheckResults; it is destroyed after 9
        /// seconds or when the level resets.
        /// </summary>
        private GameObject miniLuckBtn;
        public GameObject receiveCoinUI;
        public GameObject thankYouUI;

        public Text homeCointText, inGameCointText;

        public Text packageLable;
        public Text levelsLabel;
        public Text inGameLabel;
        /// <summary>
        /// The label of the package currently opened; at the last level, Finishing matches it
        /// against packagesArray to mark progress.
        /// </summary>
        private string packageName;
        public Text receiveCoinText;
        public GameObject RestoreBtn;


        [Space]
        public GameObject playButton1;
        public GameObject playButton2;
        public GameObject bg1Check;
        public GameObject bg2Check;

        [Space]
        public Animation[] victoryNotification;
        private Animation lastVictoryNotification;

        [Space]
        public LevelScript[] levels;

        [Space]
        public GameObject menuBackground;
        public GameObject inGameBackground;
        public SpriteRenderer menuBackgroundSpr;
        public Sprite homeTile_1, homeTile_2;

        [Space]
        public Image BGMIcon;
        public GameObject BGMCheck;
        public Sprite BGMOn, BGMOff;
        public Image SFXIcon;
        public GameObject SFXCheck;
        public Sprite SFXOn, SFXOff;
        /// <summary>
        /// 1 when background music is on, 0 when off; loaded from PlayerPrefs in CheckSetup and
        /// changed only by BGMButton_Onclick.
        /// </summary>
        public int BGMStatus { get; private set; }
        /// <summary>
        /// Every click or effect sound in this class is played only while this equals 1.
        /// </summary>
        public int SFXStatus { get; private set; }

        #endregion

        #region field in game play
        [Header("In Game")]
        public CURRENTGROUP currentGroup;
        /// <summary>
        /// The level's full text; it is split on single spaces into contentParagraphs, the words
        /// the player must find.
        /// </summary>
        public string currentContent;
        public LevelGenerator levelGenerator;
        [Space(10f)]
        public Text drawingStringTxt;
        public Text qualityTxt;
        public GameObject emptyStar1, emptyStar2, bigEmptyStar2, emptyStar3;
        public GameObject resultStar1, resultStar2, resultBigStar2, resultStar3;
        public Text moveTxt;
        public Text previousRecordTxt;
        public GameObject watchAdsButton, levelsButton;
        public GameObject watchAdsText, freeButton;
        public GameObject shopWatchAdsButton;
        public GameObject shopLoadingWatchAdsButton;
        public GameObject shopLoadingWatchAdsImage;
        public GameObject shopSubscripBtn;
        //Rewarded ads so tien DOi
        public int watchAdsCoin = 5;
        public Text resultAdText;
        private string[] contentParagraphs;
        /// <summary>
        /// Counts submitted drawings of three or more characters. Finishing compares it with
        /// resultNumber to grade the level.
        /// </summary>
        private int moveNumber = 0;
        /// <summary>
        /// Number of target words found so far; the level ends when it reaches the number of words
        /// in contentParagraphs.
        /// </summary>
        private int resultNumber = 0;
        /// <summary>
        /// One-based level number, so levelStatus[levelNumber - 1] is the current level and
        /// levelStatus[levelNumber] is the next one.
        /// </summary>
        private int levelNumber;
        /// <summary>
        /// Same array object the package passed in, so Finishing's edits to it are what gets saved
        /// as JSON.
        /// </summary>
        private LevelStatus[] levelStatus;
        private LevelContent[] levelContents;
        /// <summary>
        /// True while Finishing is grading; the Level, Replay and second Next buttons ignore clicks
        /// until it clears.
        /// </summary>
        private bool isCalculating = false;
        /// <summary>
        /// In-memory balance; every change is written back to PlayerPrefs under
        /// ConstantsInGame.Coin.
        /// </summary>
        private int coin; // Tong so tien

        #endregion

        /// <summary>
        /// True from the moment the last word is found until a reset or the second Next button;
        /// most in-game buttons do nothing while it is set.
        /// </summary>
        public bool EndGame { get; set; }

        [Header("Packages")]
        public Packages[] packagesArray;
        /// <summary>
        /// Tells OnRewardAdCompleded which reward to pay: true for the result-board ad, false for
        /// the Free/shop ad.
        /// </summary>
        private bool isCompleted = false;
        /// <summary>
        /// Set when this class asked for a rewarded ad, so completions started elsewhere are
        /// ignored and each request pays once.
        /// </summary>
        private bool isGameManagerAds;
        // So luong goi y
        public int hintCoin;
        public int needShowLuckyNumber;
        /// <summary>
        /// Moves counted toward spawning the lucky button; it is cleared when the button spawns, is
        /// destroyed, or the level resets.
        /// </summary>
        private int caculateShowLuckyNumber;
        private bool hasMoveLucky;
        /// <summary>
        /// Set when an unlock happens more than one calendar day after the last recorded one;
        /// NextBtn2_Onclick consumes it.
        /// </summary>
        private bool needOpenStoreView;
        /// <summary>
        /// Static, so it keeps counting across scene reloads; every third graded level shows an
        /// interstitial.
        /// </summary>
        private static int gameCount = 0;

        #region BaseEvent

        /// <summary>
        /// Registers the singleton, grants starting coins once per install, and subscribes to
        /// completed coin purchases.
        /// </summary>
        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(gameObject);
            }
            // The "FirstGame" flag is 0 only before the first run, so the 10 starting coins are
            // written just once. CheckSetup then loads them into coin.
            if (PlayerPrefs.GetInt("FirstGame") == 0)
            {
                PlayerPrefs.SetInt(ConstantsInGame.Coin, 10);
                homeCointText.text = inGameCointText.text = coin + string.Empty;
                PlayerPrefs.SetInt("FirstGame", 1);
            }
            // Static event subscription; coins from any purchase reach OnPurchaseCoinCompleted
            // through it.
            GalvelioAdManager.purchaseCompleted += OnPurchaseCoinCompleted;
        }

        /// <summary>
        /// CheckSetup runs first so coins, sound and background are in place before the generator
        /// prepares its arrays.
        /// </summary>
        void Start()
        {
            Application.targetFrameRate = 60;
            CheckSetup();
            levelGenerator.InitEssentialArrays();
            RestoreBtn.SetActive(false);
        }

        #endregion

        /// <summary>
        /// Loads saved state with defaults: 0 coins, music on, effects on, background 1. It also
        /// starts menu music only when music is enabled.
        /// </summary>
        private void CheckSetup()
        {
            coin = PlayerPrefs.GetInt(ConstantsInGame.Coin, 0);
            homeCointText.text = inGameCointText.text = coin + string.Empty;
            if (PlayerPrefs.GetInt(ConstantsInGame.BGM, 1) == 1)
            {
                BGMCheck.SetActive(true);
                BGMStatus = 1;
                SoundManager.Instance.menuBG.Play();
            }
            else
            {
                BGMCheck.SetActive(false);
                BGMStatus = 0;
            }
            if (PlayerPrefs.GetInt(ConstantsInGame.SFX, 1) == 1)
            {
                SFXCheck.SetActive(true);
                SFXStatus = 1;
            }
            else
            {
                SFXCheck.SetActive(false);
                SFXStatus = 0;
            }
            ShowBackground(PlayerPrefs.GetInt(ConstantsInGame.Background, 1));
        }



        #region Home UI
        public void SettingsBtn_Onclick()
        {
            homeUI.SetActive(false);
            settingsUI.SetActive(true);

            menuBackground.SetActive(false);
            inGameBackground.SetActive(true);
            if (SFXStatus == 1)
                SoundManager.Instance.btnClick.Play();
        }
        public void TurnOffCoinShop()
        {
            fadeImgUI.SetActive(false);
            coinShopUI.SetActive(false);
        }
        /// <summary>
        /// The null check on luckyUI keeps a second wheel dialog from opening while one exists.
        /// </summary>
        public void LuckyBtn_Onclick()
        {
            if (luckyUI != null) return;
            fadeImgUI.SetActive(true);
            luckyUI = Instantiate(Resources.Load("Prefabs/Dialogs/LuckeyPan")) as GameObject;
            if (SFXStatus == 1)
                SoundManager.Instance.btnClick.Play();
        }
        /// <summary>
        /// Also removes the in-game lucky button at once, cancelling its pending 9-second timed
        /// removal.
        /// </summary>
        public void CloseLuckyBtn_Onclick()
        {
            Destroy(luckyUI);
            CancelInvoke("DestroyMiniLuckBtn");
            DestroyMiniLuckBtn();
            fadeImgUI.SetActive(false);
            if (SFXStatus == 1)
                SoundManager.Instance.btnClick.Play();
        }
        public void ShowSignInUI()
        {
            if (signInUI != null) return;
            fadeImgUI.SetActive(true);
            signInUI = (Instantiate(Resources.Load("Prefabs/Dialogs/SignInDialog")) as GameObject);
            if (SFXStatus == 1)
                SoundManager.Instance.btnClick.Play();
        }
        public void CloseSignInBtn_Onclick()
        {
            Destroy(signInUI);
            fadeImgUI.SetActive(false);
            if (SFXStatus == 1)
                SoundManager.Instance.btnClick.Play();
        }
        /// <summary>
        /// Hides the coin shop so the subscription dialog replaces it under the same fade.
        /// </summary>
        public void ShowSubscriptionUI()
        {
            if (subscriptionUI != null) return;
            fadeImgUI.SetActive(true);
            coinShopUI.SetActive(false);
            subscriptionUI = (Instantiate(Resources.Load("Prefabs/Dialogs/SubscribeDialog")) as GameObject);
            if (SFXStatus == 1)
                SoundManager.Instance.btnClick.Play();
        }
        public void CloseSubscriptionUI()
        {
            Destroy(subscriptionUI);
            fadeImgUI.SetActive(false);
            if (SFXStatus == 1)
                SoundManager.Instance.btnClick.Play();
        }
        /// <summary>
        /// Hides the subscription button when the subscription is already owned; it is never
        /// reactivated here.
        /// </summary>
        public void ShopBtn_Onclick()
        {
            if (EasyMobile.InAppPurchasing.isSubscribedOwned())
            {
                shopSubscripBtn.SetActive(false);
            }
            fadeImgUI.SetActive(true);
            coinShopUI.SetActive(true);
            if (SFXStatus == 1)
                SoundManager.Instance.btnClick.Play();
        }
        public void ShowDetail()
        {
            detailUI.SetActive(true);
            if (SFXStatus == 1)
                SoundManager.Instance.btnClick.Play();
        }
        public void CloseDetail()
        {
            detailUI.SetActive(false);
        }
        public void ShowPrivacyPolicy()
        {
            Application.OpenURL("http://www.gamestudio.example/about/show.php?lang=cn&id=106");
        }
        public void ShowTermsOfUse()
        {
            Application.OpenURL("http://www.gamestudio.example/about/show.php?lang=cn&id=107");
        }
        public void EmailBtn_Onclick()
        {
            if (SFXStatus == 1)
                SoundManager.Instance.btnClick.Play();
        }
        public void GameCenterBtn_Onclick()
        {
            if (SFXStatus == 1)
                SoundManager.Instance.btnClick.Play();
        }
        /// <summary>
        /// The check mark's visibility is the toggle state: hidden means music was on and is now
        /// turned off, and the new value is persisted.
        /// </summary>
        public void BGMButton_Onclick()
        {
            if (BGMCheck.activeInHierarchy)
            {
                PlayerPrefs.SetInt(ConstantsInGame.BGM, 0);
                BGMCheck.SetActive(false);
                BGMStatus = 0;
                SoundManager.Instance.menuBG.Stop();
            }
            else
            {
                PlayerPrefs.SetInt(ConstantsInGame.BGM, 1);
                BGMCheck.SetActive(true);
                BGMStatus = 1;
                SoundManager.Instance.menuBG.Play();
            }
            if (SFXStatus == 1)
                SoundManager.Instance.btnClick.Play();
        }

        /// <summary>
        /// The click sound plays after the toggle, so it is heard only when effects were just
        /// switched on.
        /// </summary>
        public void SFXButton_Onclick()
        {
            if (SFXCheck.activeInHierarchy)
            {
                PlayerPrefs.SetInt(ConstantsInGame.SFX, 0);
                SFXCheck.SetActive(false);
                SFXStatus = 0;
            }
            else
            {
                PlayerPrefs.SetInt(ConstantsInGame.SFX, 1);
                SFXCheck.SetActive(true);
                SFXStatus = 1;
            }
            if (SFXStatus == 1)
                SoundManager.Instance.btnClick.Play();
        }

        /// <summary>
        /// Persists the choice so CheckSetup restores it on the next launch.
        /// </summary>
        public void BackgroundButton_Onclick(int type)
        {
            PlayerPrefs.SetInt(ConstantsInGame.Background, type);
            ShowBackground(type);
            if (SFXStatus == 1)
                SoundManager.Instance.btnClick.Play();
        }

        /// <summary>
        /// Background 1 or 2: its home tile, its check and its play button
        /// </summary>
        private void ShowBackground(int type)
        {
            // Only type 2 selects the second set; 1 and any other value show the first.
            menuBackgroundSpr.sprite = type == 2 ? homeTile_2 : homeTile_1;
            bg1Check.SetActive(type != 2);
            bg2Check.SetActive(type == 2);
            playButton1.SetActive(type != 2);
            playButton2.SetActive(type == 2);
        }
        public void PlayButton_Onclick()
        {
            homeUI.SetActive(false);
            packageUI.SetActive(true);
            menuBackground.SetActive(false);
            inGameBackground.SetActive(true);
            if (SFXStatus == 1)
                SoundManager.Instance.btnPlay.Play();
        }

        /// <summary>
        /// Asks the store for a rating; RatingCallback runs afterwards, and the thank-you dialog is
        /// closed either way.
        /// </summary>
        public void OnClikStore_OK()
        {
            StoreReview.RequestRating(true, RatingCallback);
            thankYouUI.SetActive(false);
        }

        /// <summary>
        /// The "RatePrize" flag limits the 20-coin rating reward to once; the coins arrive 2
        /// seconds later through Invoke, which needs the method name exactly.
        /// </summary>
        private void RatingCallback()
        {
            if (PlayerPrefs.GetInt("RatePrize", 0) == 0)
                Invoke("RateAddCoin", 2);
        }

        public void RateAddCoin()
        {
            MoreCoin(20);
            PlayerPrefs.SetInt("RatePrize", 1);
        }

        #endregion

        #region Level UI
        public void BackToHomeButton_Onclick()
        {
            homeUI.SetActive(true);
            settingsUI.SetActive(false);
            packageUI.SetActive(false);
            menuBackground.SetActive(true);
            inGameBackground.SetActive(false);
            if (SFXStatus == 1)
                SoundManager.Instance.btnClick.Play();
        }
        #endregion

        #region Package UI
        /// <summary>
        /// Loops over levelStatus.Length, so the levels and levelContents arrays must be at least
        /// as long. It keeps both arrays so later in-game steps can index and update them.
        /// </summary>
        public void PackageButton_Onclick(string packageLabel, string levelsLabel, LevelStatus[] levelStatus, LevelContent[] levelContents)
        {
            packageUI.SetActive(false);
            packageLevelsUI.SetActive(true);
            packageLable.text = packageLabel;
            packageName = packageLabel;
            this.levelsLabel.text = levelsLabel;
            for (int j = 0; j < levelStatus.Length; j++)
                levels[j].SetUp(levelStatus[j].unlock, levelStatus[j].starNumber, levelContents[j].group, levelContents[j].content);
            this.levelStatus = levelStatus;
            this.levelContents = levelContents;
            if (SFXStatus == 1)
                SoundManager.Instance.btnClick.Play();
        }

        public void BackToPackageButton_Onclick()
        {
            packageLevelsUI.SetActive(false);
            packageUI.SetActive(true);
            menuBackground.SetActive(false);
            inGameBackground.SetActive(true);
            if (SFXStatus == 1)
                SoundManager.Instance.btnClick.Play();
        }
        #endregion

        #region In Game
        /// <summary>
        /// Expects levelsLabel to still hold the package's level-set name; the in-game title
        /// becomes that name, "-" and the number, e.g. "Easy-3" for level 3.
        /// </summary>
        public void StartLevel(CURRENTGROUP group, string content, int level)
        {
            inGameLabel.text = levelsLabel.text + "-" + level;
            packageLevelsUI.SetActive(false);
            lowestTierInGameUI.SetActive(true);
            highestTierInGameUI.SetActive(true);
            menuBackground.SetActive(false);
            inGameBackground.SetActive(true);
            levelNumber = level;
            currentGroup = group;
            currentContent = content;
            // Splitting on single spaces means two spaces in a row yield an empty target word,
            // which a three-character drawing can never match.
            contentParagraphs = currentContent.Split(' ');
            levelGenerator.InitLevel(currentGroup, currentContent, contentParagraphs);
            // Swaps menu music for in-game music only when music is on.
            if (BGMStatus == 1)
            {
                SoundManager.Instance.menuBG.Stop();
                SoundManager.Instance.ingameBG.Play();
            }
            if (SFXStatus == 1)
                SoundManager.Instance.btnClick.Play();
        }

        /// <summary>
        /// Ignored once the level is won; it then resets, closes the level, and calls
        /// PackageButton_Onclick again with the stored arrays to refresh the level buttons.
        /// </summary>
        public void BackToLevelButton_Onclick()
        {
            if (!EndGame)
            {
                lowestTierInGameUI.SetActive(false);
                highestTierInGameUI.SetActive(false);
                packageLevelsUI.SetActive(true);
                
                
                menuBackground.SetActive(false);
                inGameBackground.SetActive(true);
                ResetGame();
                levelGenerator.CloseLevel();
                PackageButton_Onclick(packageLable.text, levelsLabel.text, levelStatus, levelContents);

            }
        }
        /// <summary>
        /// Counts the move, matches the word against the targets from the last one backwards, plays
        /// the right or wrong sound, and then either ends the level or may spawn the lucky button.
        /// </summary>
        public void CheckResults(string drawingString)
        {
            // Drawings shorter than three characters are not counted as moves, and they do not
            // advance the lucky counter.
            if (drawingString.Length >= 3)
            {
                moveNumber++;
                caculateShowLuckyNumber++;
            }
            bool isInContentParagraphs = false;
            int contentNumber = contentParagraphs.Length;
            for (int i = contentNumber - 1; i >= 0; i--)
            {
                if (drawingString == contentParagraphs[i])
                {
                    // resultNumber rises only when a results handler is subscribed, so without one
                    // the level can never be completed.
                    if (OnShowResults != null)
                    {
                        OnShowResults(drawingString);
                        resultNumber++;
                        isInContentParagraphs = true;
                    }
                    break;
                }
            }
            if (isInContentParagraphs)
            {
                if (SFXStatus == 1)
                    SoundManager.Instance.sfxWordlistComplete.Play();
            }
            else
            {
                if (SFXStatus == 1)
                    SoundManager.Instance.sfxWrongAnswer.Play();
            }
            // Example: a text of four words ends the level when the fourth match makes
            // resultNumber 4.
            if (resultNumber == contentNumber)
            {
                EndGame = true;
                StartCoroutine(Finishing());
            }
            else if (caculateShowLuckyNumber >= needShowLuckyNumber && Advertising.IsRewardedAdReady() && miniLuckBtn == null)
            {
                caculateShowLuckyNumber = 0;
                miniLuckBtn = Instantiate(Resources.Load("Prefabs/lunpan")) as GameObject;
                Invoke("DestroyMiniLuckBtn", 9);
            }
        }

        public void DestroyMiniLuckBtn()
        {
            Destroy(miniLuckBtn);
            caculateShowLuckyNumber = 0;
        }

        public void SetHasMoveLucky()
        {
            hasMoveLucky = true;
        }

        /// <summary>
        /// Win sequence: about 1 second before the notice, 1 second shown, 1 second to disappear,
        /// then the result board. It grades, unlocks, persists, and holds isCalculating true for
        /// the whole time.
        /// </summary>
        private IEnumerator Finishing()
        {
            isCalculating = true;
            yield return new WaitForSeconds(1f);
            int victoryNotificationNuber = victoryNotification.Length;
            int randomNofiticationIndex = Random.Range(0, victoryNotificationNuber);
            lastVictoryNotification = victoryNotification[randomNofiticationIndex];
            lastVictoryNotification.gameObject.SetActive(true);
            if (SFXStatus == 1)
                SoundManager.Instance.sfxFontDown.Play();
            yield return new WaitForSeconds(1f);
            lastVictoryNotification.Play("victory_disappear");
            yield return new WaitForSeconds(1f);
            lastVictoryNotification.gameObject.SetActive(false);
            fadeImgUI.SetActive(true);
            resultBoardUI.SetActive(true);
            if (SFXStatus == 1)
                SoundManager.Instance.sfxGradeStar.Play();
            moveTxt.text = moveNumber + string.Empty;
            // The old record is shown before it is replaced with this run's move count.
            previousRecordTxt.text = "Previous Record : " + levelStatus[levelNumber - 1].moveRecord;
            levelStatus[levelNumber - 1].moveRecord = moveNumber;
            emptyStar1.SetActive(true);
            emptyStar2.SetActive(true);
            bigEmptyStar2.SetActive(false);
            emptyStar3.SetActive(true);
            resultStar1.SetActive(false);
            resultStar2.SetActive(false);
            resultBigStar2.SetActive(false);
            resultStar3.SetActive(false);
            PrepareToShowResult();
            int starNumber = 1;
            yield return new WaitForSeconds(0.5f);
            resultStar1.SetActive(true);
            // Grading from the difference between moves and found words. Equal gives 4 (Perfect),
            // one extra gives 3, two extra gives 2, and more gives 1. Example: 5 words in 6 moves
            // gives 3 stars.
            if (moveNumber == resultNumber)
            {
                starNumber = 4;
                yield return new WaitForSeconds(0.5f);
                resultBigStar2.SetActive(true);
                yield return new WaitForSeconds(0.5f);
                resultStar3.SetActive(true);
            }
            else if (moveNumber == resultNumber + 1)
            {
                starNumber = 3;
                yield return new WaitForSeconds(0.5f);
                resultStar2.SetActive(true);
                yield return new WaitForSeconds(0.5f);
                resultStar3.SetActive(true);
            }
            else if (moveNumber == resultNumber + 2)
            {
                starNumber = 2;
                yield return new WaitForSeconds(0.5f);
                resultStar2.SetActive(true);
            }
            resultAdsCoin = 5; // tinh tien so tien x5
            resultAdText.text = "x " + resultAdsCoin;
            // check if current level is completed
            if (levelStatus[levelNumber - 1].starNumber == 0 && starNumber > 0)
            {
                int levelCount = PlayerPrefs.GetInt("AllLevelNum", 0);
                levelCount++;
                PlayerPrefs.SetInt("AllLevelNum", levelCount);
                // An event is sent on every tenth first clear, e.g. the 10th and 20th.
                if (levelCount % 10 == 0)
                {
                    AFWrapper.TrackEvent(EventConst.Level + levelCount.ToString(), "1");
                }
                if (Advertising.IsRewardedAdReady())
                {
                    watchAdsButton.SetActive(true);
                    watchAdsText.SetActive(true);
                    levelsButton.SetActive(false);
                }
                else
                {
                    watchAdsButton.SetActive(false);
                    watchAdsText.SetActive(false);
                    levelsButton.SetActive(true);
                }
            }
            // Keeps the best star result; replaying can never lower it.
            if (levelStatus[levelNumber - 1].starNumber < starNumber)
                levelStatus[levelNumber - 1].starNumber = starNumber;
            // Level numbers below 20 unlock the next entry in the same array; level 20 instead
            // updates package progress.
            if (levelNumber < 20)
            {
                int unclockNextLevel = levelStatus[levelNumber].unlock;
                levelStatus[levelNumber].unlock = 1;
                // Only a level that was locked before counts as a new unlock for the rating
                // prompt.
                if (unclockNextLevel == 0)
                {
                    string sOpenDateTime = PlayerPrefs.GetString("Unclock_Time");
                    if (sOpenDateTime != null && sOpenDateTime != string.Empty)
                    {
                        // Both times are cut to whole dates, so Days is a count of calendar days.
                        // Saved on day 1, the prompt is flagged on day 3 (2 days) but not on day 2
                        // (1 day).
                        System.DateTime timeNow = System.Convert.ToDateTime(System.DateTime.Now.ToShortDateString());
                        System.DateTime timeBefor = System.Convert.ToDateTime(System.DateTime.Parse(sOpenDateTime).ToShortDateString());
                        System.TimeSpan timeDiff = timeNow.Subtract(timeBefor);
                        if (timeDiff.Days > 1)
                        {
                            needOpenStoreView = true;
                            PlayerPrefs.SetString("Unclock_Time", System.DateTime.Now.ToString());
                        }
                    }
                    else
                    {
                        needOpenStoreView = true;
                        PlayerPrefs.SetString("Unclock_Time", System.DateTime.Now.ToString());
                    }
                }
            }
            else
            {
                // Marks this level set as complete inside its package, matching first the package
                // label and then the set name.
                int packageLength = packagesArray.Length;
                for (int i = 0; i < packageLength; i++)
                {
                    if (packageName == packagesArray[i].packageLabel)
                    {
                        for (int j = 0; j < packagesArray[i].packageLevels.Length; j++)
                        {
                            if (levelsLabel.text == packagesArray[i].packageLevels[j].name)
                            {
                                packagesArray[i].packageLevels[j].completeStatus = 1;
                                break;
                            }
                        }
                        break;
                    }
                }
                int curPackageCompleteLevelNum = 0;
                for (int i = 0; i < packageLength; i++)
                {
                    if (packageName == packagesArray[i].packageLabel)
                    {
                        for (int j = 0; j < packagesArray[i].packageLevels.Length; j++)
                            curPackageCompleteLevelNum += packagesArray[i].packageLevels[j].completeStatus;
                        // All sets of the package complete, and a following package exists, so
                        // that package is unlocked by setting its PlayerPrefs flag to 1.
                        if (curPackageCompleteLevelNum >= packagesArray[i].packageLevels.Length && (i + 1) < packageLength)
                        {
                            int unclockNextPackage = PlayerPrefs.GetInt(packagesArray[i + 1].packageLabel, 0);
                            PlayerPrefs.SetInt(packagesArray[i + 1].packageLabel, 1);
                            if (unclockNextPackage == 0)
                            {
                                string sOpenDateTime = PlayerPrefs.GetString("Unclock_Time");
                                if (sOpenDateTime != null && sOpenDateTime != string.Empty)
                                {
                                    System.DateTime timeNow = System.Convert.ToDateTime(System.DateTime.Now.ToShortDateString());
                                    System.DateTime timeBefor = System.Convert.ToDateTime(System.DateTime.Parse(sOpenDateTime).ToShortDateString());
                                    System.TimeSpan timeDiff = timeNow.Subtract(timeBefor);
                                    if (timeDiff.Days > 1)
                                    {
                                        needOpenStoreView = true;
                                        PlayerPrefs.SetString("Unclock_Time", System.DateTime.Now.ToString());
                                    }
                                }
                                else
                                {
                                    needOpenStoreView = true;
                                    PlayerPrefs.SetString("Unclock_Time", System.DateTime.Now.ToString());
                                }
                            }
                        }
                        break;
                    }
                }
            }
            // Saved under the level set's label, so each set keeps its own JSON of unlocks, stars
            // and records.
            string levelDataJson = JsonHelper.ToJson(levelStatus);
            PlayerPrefs.SetString(levelsLabel.text, levelDataJson);
            isCalculating = false;
        }
        /// <summary>
        /// Sets the quality text and, for a perfect result, swaps the middle empty star for the big
        /// one. It also counts graded games to show an interstitial every third time.
        /// </summary>
        private void PrepareToShowResult()
        {
            if (moveNumber == resultNumber)
            {
                qualityTxt.text = "Perfect!";
                emptyStar2.SetActive(false);
                bigEmptyStar2.SetActive(true);
            }
            else if (moveNumber == (resultNumber + 1))
            {
                qualityTxt.text = "Great!";
            }
            else
                qualityTxt.text = "Good!";
            gameCount++;
            if (gameCount == 3)
            {
                GalvelioAdManager.instance.ShowInterstitialAd();
                gameCount = 0;
            }
        }
        /// <summary>
        /// Starts the next level when it is unlocked; otherwise, and after level 20, it returns to
        /// the level list. The current level's button is refreshed first.
        /// </summary>
        public void NextBtn_Onclick()
        {
            if (!EndGame)
            {
                if (levelNumber < 20)
                {
                    if (levelStatus[levelNumber].unlock == 1)
                    {
                        ResetGame();
                        levels[levelNumber - 1].UpdateInformation(levelStatus[levelNumber - 1].unlock, levelStatus[levelNumber - 1].starNumber);
                        // levelContents is zero-based, so index levelNumber is the next level,
                        // started as number levelNumber + 1.
                        StartLevel(levelContents[levelNumber].group, levelContents[levelNumber].content, levelNumber + 1);
                    }
                    else
                        LevelBtn_Onclick();
                }
                else
                {
                    levels[levelNumber - 1].UpdateInformation(levelStatus[levelNumber - 1].unlock, levelStatus[levelNumber - 1].starNumber);
                    LevelBtn_Onclick();
                }
                if (SFXStatus == 1)
                    SoundManager.Instance.btnClick.Play();
            }
        }
        public void UndoBtn_Onclick()
        {
            if (!EndGame)
            {
                // The handler is called only when one is subscribed, and the found-word count
                // drops only when it reports success.
                if (OnUndo != null && OnUndo())
                    resultNumber--;
                if (SFXStatus == 1)
                    SoundManager.Instance.btnClick.Play();
            }
        }
        /// <summary>
        /// Rebuilds the current level from the stored text with all counters and undo history
        /// cleared.
        /// </summary>
        public void ResetBtn_Onclick()
        {
            if (!EndGame)
            {
                ResetGame();
                contentParagraphs = currentContent.Split(' ');
                levelGenerator.InitLevel(currentGroup, currentContent, contentParagraphs);
                if (SFXStatus == 1)
                    SoundManager.Instance.btnClick.Play();
            }
        }

        /// <summary>
        /// isCompleted is cleared so the completed ad pays watchAdsCoin, not the result-board
        /// reward.
        /// </summary>
        public void FreeBtn_Onclick()
        {
            if (!EndGame)
            {
                isCompleted = false;
                GalvelioAdManager.instance.ShowRewardedAd(EventConst.RewardedAdCompleted_reward_5);
                isGameManagerAds = true;
                if (SFXStatus == 1)
                    SoundManager.Instance.btnClick.Play();
            }
        }

        /// <summary>
        /// Polls ad availability every frame: it enables the Free button and the shop's ad button,
        /// or else shows the loading spinner turning at 100 degrees per second.
        /// </summary>
        void Update()
        {
            if (Advertising.IsRewardedAdReady())
            {
                freeButton.GetComponent<Button>().enabled = true;
                shopWatchAdsButton.SetActive(true);
                shopLoadingWatchAdsButton.SetActive(false);
            }
            else
            {
                freeButton.GetComponent<Button>().enabled = false;
                shopWatchAdsButton.SetActive(false);
                shopLoadingWatchAdsButton.SetActive(true);
                shopLoadingWatchAdsImage.transform.Rotate(Vector3.back, Time.deltaTime * 100);
            }
        }

        /// <summary>
        /// The balance check reads the saved coin count, not the coin field. Coins are taken only
        /// when a hint was actually given. Example: hintCoin 3 with 2 coins opens the coin shop
        /// instead.
        /// </summary>
        public void HintBtn_Onclick()
        {
            if (!EndGame)
            {
                if (OnHint != null)
                {
                    if (PlayerPrefs.GetInt(ConstantsInGame.Coin) >= hintCoin)
                    {
                        if (OnHint())
                            coin -= hintCoin;
                        homeCointText.text = inGameCointText.text = coin + string.Empty;
                        PlayerPrefs.SetInt(ConstantsInGame.Coin, coin);
                    }
                    else
                    {
                        fadeImgUI.SetActive(true);
                        coinShopUI.SetActive(true);
                    }
                }
                if (SFXStatus == 1)
                    SoundManager.Instance.btnHint.Play();
            }
        }

        /// <summary>
        /// Ignores ad completions not started from this class. A level-end ad pays resultAdsCoin
        /// (5); the Free button and shop ad pay watchAdsCoin.
        /// </summary>
        public void OnRewardAdCompleded()
        {
            // Clearing isGameManagerAds at the end makes each request pay only once.
            if (!isGameManagerAds) return;
            if (isCompleted)
            {
                MoreCoin(resultAdsCoin);
                isCompleted = false;
            }
            else
            {
                MoreCoin(watchAdsCoin);
            }
            isGameManagerAds = false;
        }

        /// <summary>
        /// Adds coins, updates both labels and the saved balance, and shows the "x amount" popup
        /// for 2 seconds.
        /// </summary>
        public void MoreCoin(int _value)
        {
            coin += _value;
            homeCointText.text = inGameCointText.text = coin + string.Empty;
            PlayerPrefs.SetInt(ConstantsInGame.Coin, coin);
            receiveCoinText.text = "x " + _value.ToString();
            receiveCoinUI.SetActive(true);
            StartCoroutine(CloseReceiveCoinUI());
        }

        private IEnumerator CloseReceiveCoinUI()
        {
            yield return new WaitForSeconds(2f);
            receiveCoinUI.SetActive(false);
        }

        /// <summary>
        /// Blocked while grading runs. ResetGame clears EndGame so BackToLevelButton_Onclick's
        /// guard lets the return go through.
        /// </summary>
        public void LevelBtn_Onclick()
        {
            if (!isCalculating)
            {
                ResetGame();
                BackToLevelButton_Onclick();
                if (SFXStatus == 1)
                    SoundManager.Instance.btnClick.Play();
            }
        }

        public void WatchAdsBtn_Onclick()
        {
            // isCompleted marks this as the level-end reward so the completion handler pays
            // resultAdsCoin instead of watchAdsCoin.
            isCompleted = true;
            GalvelioAdManager.instance.ShowRewardedAd(EventConst.RewardedAdCompleted_reward_level);
            isGameManagerAds = true;
            // Swaps the ad button back to the Levels button so the same ad reward can't be
            // requested twice.
            watchAdsButton.SetActive(false);
            watchAdsText.SetActive(false);
            levelsButton.SetActive(true);
            if (SFXStatus == 1)
                SoundManager.Instance.btnClick.Play();
        }

        /// <summary>
        /// ResetGame clears EndGame first; without that, ResetBtn_Onclick's guard would skip the
        /// rebuild after a win.
        /// </summary>
        public void ReplayBtn_Onclick()
        {
            if (!isCalculating)
            {
                ResetGame();
                ResetBtn_Onclick();
            }
        }
        /// <summary>
        /// Clears EndGame so NextBtn_Onclick's guard lets it go through, and may first show the
        /// thank-you dialog once when an unlock flagged it and a rating request is possible.
        /// </summary>
        public void NextBtn2_Onclick()
        {
            if (!isCalculating)
            {
                EndGame = false;
                if (needOpenStoreView)
                {
                    needOpenStoreView = false;
                    if (StoreReview.CanRequestRating())
                    {
                        thankYouUI.SetActive(true);
                    }
                }
                NextBtn_Onclick();
            }
        }
        /// <summary>
        /// Returns to a clean in-level state: it hides the result board, zeroes the move,
        /// found-word and lucky counters, clears the undo history, restores the Levels button and
        /// removes any lucky button.
        /// </summary>
        private void ResetGame()
        {
            fadeImgUI.SetActive(false);
            resultBoardUI.SetActive(false);
            isCalculating = false;
            EndGame = false;
            resultNumber = moveNumber = caculateShowLuckyNumber = 0;
            hasMoveLucky = false;
            levelGenerator.RemoveUndoActions();
            watchAdsButton.SetActive(false);
            watchAdsText.SetActive(false);
            levelsButton.SetActive(true);
            CancelInvoke("DestroyMiniLuckBtn");
            DestroyMiniLuckBtn();
        }

        /// <summary>
        /// The product ID "Free" starts a rewarded ad instead of a purchase; any other ID is passed
        /// on as a coin purchase whose result arrives through OnPurchaseCoinCompleted.
        /// </summary>
        public void Purchase(string ProductID)
        {
            if (ProductID == "Free")
            {
                GalvelioAdManager.instance.ShowRewardedAd(EventConst.RewardedAdCompleted_reward_5);
                isGameManagerAds = true;
            }
            else
            {
                GalvelioAdManager.instance.PurchaseCoin(ProductID);
            }
        }

        /// <summary>
        /// Maps each coin product constant to a fixed coin amount through MoreCoin. The
        /// subscription product hides the shop's subscription button when owned and grants its
        /// reward. Unknown IDs do nothing.
        /// </summary>
        public void OnPurchaseCoinCompleted(string productID)
        {
            switch (productID)
            {
                case EM_IAPConstants.Product_AddCoin_0_99:
                    MoreCoin(240);
                    break;
                case EM_IAPConstants.Product_AddCoin_2_99:
                    MoreCoin(720);
                    break;
                case EM_IAPConstants.Product_AddCoin_4_99:
                    MoreCoin(1330);
                    break;
                case EM_IAPConstants.Product_AddCoin_9_99:
                    MoreCoin(2900);
                    break;
                case EM_IAPConstants.Product_AddCoin_19_99:
                    MoreCoin(6300);
                    break;
                case EM_IAPConstants.Product_AddCoin_49_99:
                    MoreCoin(17000);
                    break;
                case EM_IAPConstants.Product_Subscription_5_99:
                    if (EasyMobile.InAppPurchasing.isSubscribedOwned())
                    {
                        shopSubscripBtn.SetActive(false);
                    }
                    RewardEveryday.instance.getSubscribeReward();
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}

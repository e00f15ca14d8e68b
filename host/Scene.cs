// The start, standing in for the game's Unity scene file and prefabs (not in the repository): the
// scene built in code from the game's own classes, with the fields their jobs use, and the prefabs
// and data that the game loads.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ALSAFEN;
using EasyMobile;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Program.Main calls Load once, after PlayerPrefs.UseFile has chosen the preferences file, and
    /// every object the game uses is created by Build below and filled in before its first frame.
    /// </summary>
    public static class Scene
    {
        /// <summary>
        /// Starts the game anew, as a launch does, and runs its first frame; PlayerPrefs stay as they are.
        /// </summary>
        public static void Load()
        {
            // Build is handed over as a delegate, not called here; the single Frame after it means
            // the first screen that Main prints has already had one frame of the game's own code
            // run on it.
            Engine.LoadScene(Build);
            Engine.Frame();
        }

        private static void Build()
        {
            // This must come first: the Resources.Load calls in Package and LetterGroup read their
            // level and group text from this folder under the program's base directory, so moving
            // this line later would make those loads look somewhere else.
            Resources.folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
            SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
            // Only the two music sources loop; Audio parents every source under the SoundManager
            // object, so Program.Draw lists them under SoundManager and marks one ~playing~ while
            // it plays.
            sound.menuBG = Audio("MenuMusic", sound, true);
            sound.ingameBG = Audio("GameMusic", sound, true);
            sound.btnClick = Audio("ClickSound", sound);
            sound.btnPlay = Audio("PlaySound", sound);
            sound.btnHint = Audio("HintSound", sound);
            sound.sfxBlockDrag = Audio("DragSound", sound);
            sound.sfxWrongAnswer = Audio("WrongSound", sound);
            sound.sfxWordlistComplete = Audio("WordSound", sound);
            sound.sfxFontDown = Audio("VictorySound", sound);
            sound.sfxGradeStar = Audio("StarSound", sound);
            // The ad object carries both GalvelioAdManager and RewardEveryday, so a later
            // GetComponent on it finds either one.
            GameObject adObject = new GameObject("AdManager");
            GalvelioAdManager adManager = adObject.AddComponent<GalvelioAdManager>();
            adObject.AddComponent<RewardEveryday>();
            adManager.leaderboardName = "Stars";

            // The menu background's renderer starts with no sprite, so Describe prints only its
            // name; homeTile_1 and homeTile_2 are the sprites handed to GameManager alongside it.
            game.menuBackground = new GameObject("MenuBackground");
            game.menuBackgroundSpr = game.menuBackground.AddComponent<SpriteRenderer>();
            game.homeTile_1 = new Sprite("home_tile_1");
            game.homeTile_2 = new Sprite("home_tile_2");
            // With a null parent, GameBackground and Splash become roots, and Program.Draw prints
            // each one as its own top-level line.
            game.inGameBackground = Picture("GameBackground", null, "game_background", false).gameObject;
            adManager.splashInterstitialAdObj = Label("Splash", null, "Loading...").gameObject;
            Transform canvas = Obj("Canvas", null).transform;

            // The parenthesised assignment stores the screen in GameManager's field and also keeps
            // its transform as the parent for the controls below.
            Transform home = (game.homeUI = Obj("Home", canvas)).transform;
            game.homeCointText = Label("Coins", home);
            game.playButton1 = NewButton("Play1", home, game, "PlayButton_Onclick").gameObject;
            // The Image that ClickedButton needs was added by Click inside NewButton. Program.Tap
            // calls Pressed before onClick and Released after it, so Play1 is the only button
            // built here whose pressed look changes during a tap.
            ClickedButton pressedLook = game.playButton1.AddComponent<ClickedButton>();
            pressedLook.rectTransform = (RectTransform)game.playButton1.transform;
            pressedLook.buttonImg = game.playButton1.GetComponent<Image>();
            pressedLook.buttonImg.sprite = pressedLook.spriteUp = new Sprite("play_up");
            pressedLook.spriteDown = new Sprite("play_down");
            pressedLook.posDown = -10;
            game.playButton2 = NewButton("Play2", home, game, "PlayButton_Onclick").gameObject;
            NewButton("Settings", home, game, "SettingsBtn_Onclick");
            NewButton("Shop", home, game, "ShopBtn_Onclick");
            NewButton("Info", home, game, "ShowDetail");
            // The button gets a second persistent listener, so one tap on GameCenter reaches both
            // GameManager and the ad manager.
            NewButton("GameCenter", home, game, "GameCenterBtn_Onclick").onClick.AddPersistentListener(adManager, "ShowLeaderboardUI");
            NewButton("Email", home, game, "EmailBtn_Onclick");
            // NoAds and Restore call the ad manager, not GameManager, although GameManager also
            // keeps the Restore object in its RestoreBtn field.
            adManager.noiadsObj = NewButton("NoAds", home, adManager, "BuyNonConsumable").gameObject;
            game.RestoreBtn = NewButton("Restore", home, adManager, "Restore").gameObject;

            Transform settings = (game.settingsUI = Obj("SettingsScreen", canvas, false)).transform;
            // Each check mark is a childless child of its button, so Program.Draw prints it on the
            // button's line, and it drops out of that line when it is made inactive.
            game.BGMCheck = Obj("MusicOn", NewButton("Music", settings, game, "BGMButton_Onclick").transform);
            game.SFXCheck = Obj("SoundOn", NewButton("Sound", settings, game, "SFXButton_Onclick").transform);
            // Both background buttons call the same method and differ only in the argument: 1 for
            // Background1, 2 for Background2.
            game.bg1Check = Obj("Background1Chosen", NewButton("Background1", settings, game, "BackgroundButton_Onclick", 1).transform);
            game.bg2Check = Obj("Background2Chosen", NewButton("Background2", settings, game, "BackgroundButton_Onclick", 2).transform);
            NewButton("Privacy", settings, game, "ShowPrivacyPolicy");
            NewButton("Terms", settings, game, "ShowTermsOfUse");
            NewButton("SettingsBack", settings, game, "BackToHomeButton_Onclick");

            game.packageUI = Obj("Packages", canvas, false);
            // Beginner starts unlocked and Expert locked; LevelUnlockManager receives this same
            // array through the field name it declares.
            Package[] packages = { Package("Beginner", game.packageUI.transform, true), Package("Expert", game.packageUI.transform, false) };
            game.packageUI.AddComponent<LevelUnlockManager>().LevleArray = packages;
            // This runs after Package has set each label, so every entry gets one PackageLevels
            // named by that package's levelsLabel, for example "Beginner 1".
            game.packagesArray = packages.Select(package => new Packages { packageLabel = package.packageLabel, packageLevels = new[] { new PackageLevels { name = package.levelsLabel } } }).ToArray();
            NewButton("PackagesBack", game.packageUI.transform, game, "BackToHomeButton_Onclick");

            Transform levels = (game.packageLevelsUI = Obj("Levels", canvas, false)).transform;
            game.packageLable = Label("Title", levels);
            game.levelsLabel = Label("SetName", levels);
            Sprite emptyStar = new Sprite("star_empty"), normalStar = new Sprite("star"), bigStar = new Sprite("star_big");
            // Each of the 20 level buttons passes i + 1 to PrepareToPlay, so Level1 passes 1 and
            // Level20 passes 20.
            game.levels = new LevelScript[20];
            for (int i = 0; i < game.levels.Length; i++)
            {
                GameObject levelObject = Obj("Level" + (i + 1), levels);
                LevelScript level = game.levels[i] = levelObject.AddComponent<LevelScript>();
                // Click is used here instead of NewButton because the level object already exists;
                // it adds the Image and the Button to that object.
                level.button = Click(levelObject, level, "PrepareToPlay", i + 1);
                Transform stars = Obj("Stars", levelObject.transform).transform;
                // The star images start with no sprite, so Describe shows no sprite for them until
                // one is set.
                level.stars = new[] { Picture("Star1", stars, null), Picture("Star2", stars, null), Picture("Star3", stars, null) };
                level.lockIcon = Obj("Lock", levelObject.transform, false);
                level.emptyStar = emptyStar;
                level.normalStar = normalStar;
                level.bigStar = bigStar;
            }
            NewButton("LevelsBack", levels, game, "BackToPackageButton_Onclick");

            // The LevelGenerator lives on Board inside the inactive GameBottom screen. The blocks
            // under Board's group sections carry SpriteRenderers, so Program.Draw prints those
            // sections as grids.
            Transform board = Obj("Board", (game.lowestTierInGameUI = Obj("GameBottom", canvas, false)).transform).transform;
            game.levelGenerator = board.gameObject.AddComponent<LevelGenerator>();
            // The block templates are built with no parent, and the block instances InitLevel lays
            // on the board are made from them.
            GameObject emptyBlock = new GameObject("EmptyBlock");
            emptyBlock.AddComponent<SpriteRenderer>().sprite = new Sprite("empty_block");
            GameObject letterBlock = new GameObject("LetterBlock");
            letterBlock.AddComponent<SpriteRenderer>();
            letterBlock.AddComponent<LetterScript>();
            GameObject miniBlock = new GameObject("MiniBlock");
            miniBlock.AddComponent<SpriteRenderer>().sprite = new Sprite("mini_block");
            // Program.Grid takes the second renderer under a mini block, ElementAtOrDefault(1), as
            // its letter and prints "_" while that renderer has no sprite, so this child must come
            // after the block's own renderer.
            new GameObject("MiniLetter").AddComponent<SpriteRenderer>().transform.SetParent(miniBlock.transform);
            MiniLetterScript miniLetter = miniBlock.AddComponent<MiniLetterScript>();
            // The field name must match MiniLetterScript's private field; if GetField finds no
            // such field it returns null, and the SetValue call then throws a
            // NullReferenceException.
            typeof(MiniLetterScript).GetField("anim", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(miniLetter, miniBlock.AddComponent<Animation>());
            // The three templates are registered under prefab paths, next to the text assets that
            // are loaded from Resources.folder.
            Resources.Add("Prefabs/Blocks/EmptyBlock", emptyBlock);
            Resources.Add("Prefabs/Blocks/LetterBlock", letterBlock);
            Resources.Add("Prefabs/Blocks/MiniBlock", miniBlock);
            // Enum.GetNames lists the names in order of their values, so element i is the group
            // that LevelGenerator reaches with (int)group, as long as those values run 0, 1, 2 and
            // so on.
            game.levelGenerator.letterGroups = Enum.GetNames(typeof(CURRENTGROUP)).Select(name => LetterGroup(name, board, emptyBlock, letterBlock, miniBlock)).ToArray();

            Transform top = (game.highestTierInGameUI = Obj("GameTop", canvas, false)).transform;
            game.inGameLabel = Label("LevelName", top);
            game.inGameCointText = Label("GameCoins", top);
            // LetterScript writes the string being drawn into drawingStringTxt, which makes this
            // label the one that shows the letters under the finger.
            game.drawingStringTxt = Label("Drawing", top);
            NewButton("Hint", top, game, "HintBtn_Onclick");
            NewButton("Undo", top, game, "UndoBtn_Onclick");
            NewButton("Reset", top, game, "ResetBtn_Onclick");
            NewButton("Back", top, game, "BackToLevelButton_Onclick");
            NewButton("GameShop", top, game, "ShopBtn_Onclick");
            game.freeButton = NewButton("Free", top, game, "FreeBtn_Onclick").gameObject;

            game.fadeImgUI = Picture("Fade", canvas, "fade", false).gameObject;
            // Both victory labels start inactive with the text "Excellent!" and "Amazing!", and
            // what is stored is the Animation on each label, not the label itself.
            game.victoryNotification = new[] { Victory("Excellent", canvas), Victory("Amazing", canvas) };

            Transform result = (game.resultBoardUI = Obj("Result", canvas, false)).transform;
            game.qualityTxt = Label("Quality", result);
            game.moveTxt = Label("Moves", result);
            game.previousRecordTxt = Label("PreviousRecord", result);
            game.emptyStar1 = Picture("EmptyStar1", result, "star_empty").gameObject;
            game.emptyStar2 = Picture("EmptyStar2", result, "star_empty").gameObject;
            game.bigEmptyStar2 = Picture("BigEmptyStar2", result, "star_big_empty").gameObject;
            game.emptyStar3 = Picture("EmptyStar3", result, "star_empty").gameObject;
            game.resultStar1 = Picture("ResultStar1", result, "star").gameObject;
            game.resultStar2 = Picture("ResultStar2", result, "star").gameObject;
            game.resultBigStar2 = Picture("ResultBigStar2", result, "star_big").gameObject;
            game.resultStar3 = Picture("ResultStar3", result, "star").gameObject;
            game.watchAdsButton = NewButton("WatchAds", result, game, "WatchAdsBtn_Onclick").gameObject;
            game.watchAdsText = Obj("WatchAdsText", result);
            // AdReward is the only, childless child of WatchAdsText, so its text is printed on
            // WatchAdsText's line.
            game.resultAdText = Label("AdReward", game.watchAdsText.transform);
            game.levelsButton = NewButton("LevelList", result, game, "LevelBtn_Onclick").gameObject;
            NewButton("Next", result, game, "NextBtn2_Onclick");
            NewButton("Replay", result, game, "ReplayBtn_Onclick");

            Transform shop = (game.coinShopUI = Obj("CoinShop", canvas, false)).transform;
            // Each coin button is named by its product constant and passes that same constant to
            // Purchase; ShopFree passes "Free" and Subscribe passes the subscription constant.
            foreach (string product in new[] { EM_IAPConstants.Product_AddCoin_0_99, EM_IAPConstants.Product_AddCoin_2_99, EM_IAPConstants.Product_AddCoin_4_99, EM_IAPConstants.Product_AddCoin_9_99, EM_IAPConstants.Product_AddCoin_19_99, EM_IAPConstants.Product_AddCoin_49_99 })
                NewButton(product, shop, game, "Purchase", product);
            game.shopWatchAdsButton = NewButton("ShopFree", shop, game, "Purchase", "Free").gameObject;
            game.shopLoadingWatchAdsButton = Obj("ShopLoading", shop);
            game.shopLoadingWatchAdsImage = Obj("ShopLoadingImage", game.shopLoadingWatchAdsButton.transform);
            game.shopSubscripBtn = NewButton("Subscribe", shop, game, "Purchase", EM_IAPConstants.Product_Subscription_5_99).gameObject;
            NewButton("ShopClose", shop, game, "TurnOffCoinShop");

            Transform detail = (game.detailUI = Obj("Detail", canvas, false)).transform;
            Label("About", detail, "Find the words hidden in the letters.");
            NewButton("DetailPrivacy", detail, game, "ShowPrivacyPolicy");
            NewButton("DetailTerms", detail, game, "ShowTermsOfUse");
            NewButton("DetailClose", detail, game, "CloseDetail");
            game.receiveCoinUI = Obj("ReceiveCoin", canvas, false);
            game.receiveCoinText = Label("ReceiveCoinText", game.receiveCoinUI.transform);
            game.thankYouUI = Obj("ThankYou", canvas, false);
            Label("ThankYouText", game.thankYouUI.transform, "Thank you for playing! Please rate us.");
            NewButton("RateOK", game.thankYouUI.transform, game, "OnClikStore_OK");
            game.hintCoin = 10;
            game.needShowLuckyNumber = 5;

            // The wheel is built with no parent, is registered as a dialog prefab at the end of
            // this block, and keeps its name exactly as written.
            GameObject luckyWheel = new GameObject("LuckeyPan");
            LuckeyPan luckeyPan = luckyWheel.AddComponent<LuckeyPan>();
            Transform content = Obj("Content", luckyWheel.transform).transform;
            Picture("ImageLuckey", content, "wheel");
            GameObject panMenu = Obj("PanMenu", Obj("Buttons", content).transform);
            // Click with a null target skips AddPersistentListener, so PanMenu is a button whose
            // onClick gets no listener from the scene.
            Click(panMenu, null, null);
            luckeyPan.textFun = Label("PanText", panMenu.transform);
            luckeyPan.LoadingAdsImage = Obj("PanLoading", panMenu.transform);
            NewButton("LuckyClose", luckyWheel.transform, luckeyPan, "closeBtn");
            Resources.Add("Prefabs/Dialogs/LuckeyPan", luckyWheel);

            GameObject signIn = new GameObject("SignInDialog");
            SignInDialog signInDialog = signIn.AddComponent<SignInDialog>();
            // For each day d from 0 to 6, the label reads "Day " + (d + 1) + ": " + rewardDay[d] +
            // " coins", so rewardDay must hold at least seven entries or the lookup throws.
            GameObject[] days = Enumerable.Range(0, 7).Select(day => Label("Day" + (day + 1), signIn.transform, "Day " + (day + 1) + ": " + signInDialog.rewardDay[day] + " coins", false).gameObject).ToArray();
            signInDialog.day_0 = days[0];
            signInDialog.day_1 = days[1];
            signInDialog.day_2 = days[2];
            signInDialog.day_3 = days[3];
            signInDialog.day_4 = days[4];
            signInDialog.day_5 = days[5];
            signInDialog.day_6 = days[6];
            signInDialog.loadingAdsBtn = Obj("SignInLoading", signIn.transform);
            signInDialog.loadingAdsImage = Obj("SignInLoadingImage", signInDialog.loadingAdsBtn.transform);
            NewButton("Collect", signIn.transform, signInDialog, "getReward");
            NewButton("CollectDouble", signIn.transform, signInDialog, "watchVideo");
            NewButton("SignInClose", signIn.transform, signInDialog, "Close");
            Resources.Add("Prefabs/Dialogs/SignInDialog", signIn);

            GameObject subscribe = new GameObject("SubscribeDialog");
            Label("SubscribeText", subscribe.transform, "Your subscriber's gift: 150 coins");
            // The SubscribeDialog component is created inline and serves straight away as the
            // target of its own Yes button.
            NewButton("SubscribeYes", subscribe.transform, subscribe.AddComponent<SubscribeDialog>(), "OnYesClick");
            Resources.Add("Prefabs/Dialogs/SubscribeDialog", subscribe);

            GameObject miniWheel = new GameObject("lunpan");
            miniWheel.AddComponent<NewButtonScript>();
            miniWheel.AddComponent<SpriteRenderer>().sprite = new Sprite("mini_wheel");
            Resources.Add("Prefabs/lunpan", miniWheel);
        }

        /// <summary>
        /// Passing typeof(RectTransform) gives every UI object a RectTransform, which
        /// ClickedButton's cast at Play1 relies on; a null parent leaves the object as a root.
        /// </summary>
        private static GameObject Obj(string name, Transform parent, bool active = true)
        {
            GameObject gameObject = new GameObject(name, typeof(RectTransform));
            gameObject.transform.SetParent(parent);
            gameObject.SetActive(active);
            return gameObject;
        }

        /// <summary>
        /// The default text is empty, so Describe leaves out the quoted text until the game sets
        /// one.
        /// </summary>
        private static Text Label(string name, Transform parent, string text = "", bool active = true)
        {
            Text label = Obj(name, parent, active).AddComponent<Text>();
            label.text = text;
            return label;
        }

        /// <summary>
        /// A null sprite name leaves the image without a sprite; any other name creates a new
        /// Sprite by that name.
        /// </summary>
        private static Image Picture(string name, Transform parent, string sprite, bool active = true)
        {
            Image image = Obj(name, parent, active).AddComponent<Image>();
            image.sprite = sprite == null ? null : new Sprite(sprite);
            return image;
        }

        /// <summary>
        /// A button whose onClick calls target's method, as the scene sets it.
        /// </summary>
        private static Button NewButton(string name, Transform parent, UnityEngine.Object target, string method, object argument = null) => Click(Obj(name, parent), target, method, argument);

        /// <summary>
        /// The Image is added before the Button, and the method returns only the Button; callers
        /// that need the object use its gameObject.
        /// </summary>
        private static Button Click(GameObject gameObject, UnityEngine.Object target, string method, object argument = null)
        {
            gameObject.AddComponent<Image>();
            Button button = gameObject.AddComponent<Button>();
            if (target != null)
                button.onClick.AddPersistentListener(target, method, argument);
            return button;
        }

        private static AudioSource Audio(string name, SoundManager sound, bool loop = false)
        {
            AudioSource source = Obj(name, sound.transform).AddComponent<AudioSource>();
            source.loop = loop;
            return source;
        }

        /// <summary>
        /// The label is inactive at first, and only its Animation is returned to the caller.
        /// </summary>
        private static Animation Victory(string text, Transform canvas)
        {
            Text label = Label(text, canvas, text + "!", false);
            return label.gameObject.AddComponent<Animation>();
        }

        /// <summary>
        /// Each package's button calls that package's own PackageButton_Onclick, and its level text
        /// comes from "Levels/" plus the label, for example "Levels/Beginner".
        /// </summary>
        private static Package Package(string label, Transform parent, bool unlocked)
        {
            GameObject packageObject = Obj(label, parent);
            Package package = packageObject.AddComponent<Package>();
            package.button = Click(packageObject, package, "PackageButton_Onclick");
            package.packageIsUnlocked = unlocked;
            package.packageLabel = label;
            package.levelsLabel = label + " 1";
            package.scoreBg = Obj(label + "Score", packageObject.transform);
            package.scoreTxt = Label(label + "Stars", package.scoreBg.transform);
            package.lockIcon = Obj(label + "Lock", packageObject.transform);
            package.spriteNormal = new Sprite("package");
            package.spriteDiasbled = new Sprite("package_locked");
            package.LevelText = Resources.Load<TextAsset>("Levels/" + label);
            return package;
        }

        private static LetterGroups LetterGroup(string name, Transform board, GameObject emptyBlock, GameObject letterBlock, GameObject miniBlock)
        {
            WordsNumberInLevel words = ScriptableObject.CreateInstance<WordsNumberInLevel>();
            // FromJsonOverwrite fills the fields from "Groups/" plus the group name first; the
            // prefab fields are assigned after it, so they replace whatever the JSON held for
            // them.
            JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("Groups/" + name).text, words);
            words.emptyBlockLetterPrefab = emptyBlock;
            words.letterBlockPrefab = letterBlock;
            words.miniEmptyBlockPrefab = miniBlock;
            // Every group gets one Letter per LETTER value, with the sprite named by the letter.
            // InitEssentialArrays keys its sprites by Alphabet[0], so later groups overwrite the
            // same keys with sprites of the same names.
            words.listOfLetters = ((LETTER[])Enum.GetValues(typeof(LETTER))).Select(letter => new Letter { alphabet = letter, sprite = new Sprite(letter.ToString()) }).ToArray();
            // Both sections start inactive; InitLevel activates only the sections of the level's
            // group.
            return new LetterGroups { wordsNumberInLevel = words, mainSectionTransform = Obj(name + "Board", board, false).transform, miniSectionTransform = Obj(name + "Words", board, false).transform };
        }
    }
}

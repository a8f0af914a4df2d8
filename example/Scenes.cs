/*
 * Registers the scene builders with the host and holds the pieces they share: the main camera, the
 * audio player, coin counters, the reward box, the missions panel, the debug switches and the
 * session objects. Each builder creates objects under the names the scripts look up and sets their
 * fields directly. Persistent creates each session object only when none exists, so loading scenes
 * in turn keeps one of each.
 */
using System.Linq;
using UnityEngine;
using static Example.Stage;

namespace Example
{
    /// <summary>
    /// The game's scenes, built in code as the host would load them: the objects the scripts reference, by the names
    /// they look up, with the values a scene file would give their fields.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>
        /// Each name becomes a child with an AudioSource under AudioManager.
        /// </summary>
        public static readonly string[] Sounds =
        {
            "ButtonClick", "ButtonClickCar", "BuyItem", "ChangePageEnd", "EndGetCoin", "EnemyCarBigDead", "EnemyCarMiddleDead",
            "EnemyCarSmallDead", "GetGoldCoin", "GetSilverCoin", "InGameBonusCoin", "InGameGetCoin", "LianTiao", "MissionComplete",
            "OpenBox", "OpenBoxGetGold", "OpenBoxGetItem", "OpenBoxGetSilver", "PlainSlide", "TitleBegin", "UFOApr", "UITextSlider",
            "YunShiAlert", "YunShiExplode", "YunShiPassBy", "InGameGetCoin1",
        };

        /// <summary>
        /// Maps the names that the load command passes on to their builders. TimeTest has no
        /// builder method and holds just a Test object.
        /// </summary>
        public static void Register()
        {
            Host.Scenes["Store"] = Store;
            Host.Scenes["Game"] = Game;
            Host.Scenes["GameLoading"] = GameLoading;
            Host.Scenes["HighScoreDemo"] = HighScoreDemo;
            Host.Scenes["TimeTest"] = () => Add<Test>("Test");
        }

        /// <summary>
        /// Tagged MainCamera and given an AudioListener; Store and Game add their own camera
        /// controller to the returned camera.
        /// </summary>
        static Camera MainCamera()
        {
            Camera cam = Add<Camera>("Main Camera");
            cam.tag = "MainCamera";
            cam.gameObject.AddComponent<AudioListener>();
            return cam;
        }

        /// <summary>The sound player: a child AudioSource per sound name, the music, and its two radio buttons.</summary>
        static AudioBtnController Audio()
        {
            // The two radio buttons are shared by AudioManager and AudioBtnController, and the
            // controller also gets the manager.
            UIRadioBtn music = Add<UIRadioBtn>("MusicBtn", null, b => b.gameObject.AddComponent<MusicBtnInit>());
            UIRadioBtn sound = Add<UIRadioBtn>("AudioBtn", null, b => b.gameObject.AddComponent<AudioBtnInit>());
            GameObject bg = Obj("BackgroundMusic");
            bg.AddComponent<AudioSource>();
            AudioManager audio = Add<AudioManager>("AudioManager", null, a =>
            {
                a.BGs = new[] { bg };
                a.MusicRadioBtn = music;
                a.AudioRadioBtn = sound;
                foreach (string s in Sounds) Obj(s, a.transform).AddComponent<AudioSource>();
            });
            return Add<AudioBtnController>("AudioBtnController", null, c =>
            {
                c.MusicRadioBtn = music;
                c.AudioRadioBtn = sound;
                c.TheAudioManager = audio;
            });
        }

        /// <summary>
        /// Stores the SpriteText in mSpriteText; Store reads the same component back with
        /// GetComponent. The object is made at the root, so callers reparent it where needed.
        /// </summary>
        static CoinTextChange CoinText(string name)
        {
            return Add<CoinTextChange>(name, null, c =>
            {
                c.mSpriteText = c.gameObject.AddComponent<SpriteText>();
                c.gameObject.AddComponent<Animation>();
            }, "AddCoin", "TotalCoin");
        }

        /// <summary>The reward box and what it shows when it opens.</summary>
        static OpenBox BoxPrefab()
        {
            // Five show templates, in the same order as the five fields set below.
            GameObject[] shows = new[] { "BoxItemShowMoney", "BoxItemShowGold", "BoxItemShowDashS", "BoxItemShowDashL", "BoxItemShowLive" }
                .Select(n => Prefab<BoxItemShow>(n).gameObject).ToArray();
            return Prefab<OpenBox>("Box", b =>
            {
                b.gameObject.AddComponent<PackedSprite>();
                b.BoxItemShowMoney = shows[0];
                b.BoxItemShowGold = shows[1];
                b.BoxItemShowDashS = shows[2];
                b.BoxItemShowDashL = shows[3];
                b.BoxItemShowLive = shows[4];
            });
        }

        /// <summary>The missions panel: three rows made from the Task prefab, each with two reward boxes.</summary>
        static TaskManager Missions(OpenBox box)
        {
            // The Task template holds two instantiated copies of the box template, named Box0 and
            // Box1. TaskManager gets only the template and a three-slot array with no tasks in it.
            Task row = Prefab<Task>("Task", t =>
            {
                t.Boxes = new OpenBox[2];
                for (int i = 0; i < 2; i++)
                {
                    GameObject b = (GameObject)Object.Instantiate(box.gameObject);
                    b.name = "Box" + i;
                    b.transform.parent = t.transform;
                    t.Boxes[i] = b.GetComponent<OpenBox>();
                }
            });
            return Add<TaskManager>("TaskManager", null, t =>
            {
                t.TaskObj = row.gameObject;
                t.Tasks = new Task[3];
            });
        }

        /// <summary>The debug boxes ticked in the editor: those the setting DEBUG_SWITCHES names, e.g. isDebugSkipGuide,isDebugAddCoin.</summary>
        static bool Switched(string name)
        {
            // Splits the variable on commas, trims each entry and matches case-sensitively; an
            // unset variable yields one empty entry that matches no name. With
            // DEBUG_SWITCHES=isDebugSkipGuide, isDebugAddCoin, Switched("isDebugAddCoin") is true.
            return (System.Environment.GetEnvironmentVariable("DEBUG_SWITCHES") ?? string.Empty).Split(',').Select(s => s.Trim()).Contains(name);
        }

        /// <summary>Objects the first scene keeps for the whole session; made here when a run starts elsewhere.</summary>
        static void Persistent()
        {
            // Each check runs before creating, so a later scene load finds the existing object and
            // adds no copy.
            if (Object.FindObjectOfType(typeof(DebugLogic)) == null)
                Add<DebugLogic>("DebugLogic", null, d =>
                {
                    // Sets every public bool field of DebugLogic to whether DEBUG_SWITCHES lists
                    // that exact field name.
                    foreach (System.Reflection.FieldInfo f in typeof(DebugLogic).GetFields().Where(f => f.FieldType == typeof(bool))) f.SetValue(d, Switched(f.Name));
                });
            if (Object.FindObjectOfType(typeof(PGHighScoreBinding)) == null)
                Object.DontDestroyOnLoad(Add<PGHighScoreBinding>("HighScore").gameObject);
            if (Object.FindObjectOfType(typeof(ShowGameCenter)) == null) Add<ShowGameCenter>("GameCenter");
            if (Object.FindObjectOfType(typeof(GameRunningData)) == null) Add<GameRunningData>("GameRunningData");
        }

        /// <summary>The first scene: the player's registration with the high-score service, then the store.</summary>
        public static void GameLoading()
        {
            MainCamera();
            Persistent();
            // The loader holds an animated Loading child.
            Add<GameLoading>("GameLoading", null, g => g.loadingObj = Obj("Loading", g.transform).AddComponent<Animation>().gameObject);
        }

        /// <summary>The high-score plug-in's demo panel, an OnGUI panel of its own.</summary>
        public static void HighScoreDemo()
        {
            MainCamera();
            Persistent();
            Add<HighScoreDisplay>("HighScoreDisplay");
        }

        /// <summary>
        /// Indexed by CarType value 0 to 8, one entry per vehicle page.
        /// </summary>
        static readonly int[] UnlockPrices = { 0, 5000, 10000, 20000, 30000, 200, 300, 500, 800 };

        /// <summary>The title screen and the store, one scene.</summary>
        public static void Store()
        {
            MainCamera().gameObject.AddComponent<CameraControlPortrait>();
            Audio();
            CoinTextChange coin = CoinText("TotalCoinText");
            CoinTextChange gold = CoinText("TotalGoldCoinText");
            Persistent();
            OpenBox box = BoxPrefab();
            TaskManager missions = Missions(box);

            StoreMenuControl store = Add<StoreMenuControl>("Store", null, s =>
            {
                s.isNeedAP = true;
                s.CurState = StoreMenuControl.PageState.Page_Vehicles;
                // Nine vehicle pages, each with its loading page and upgrade item, named after the
                // CarType value, such as Page, LoadingPage and Upgrade followed by the enum name.
                s.PageVehicles = new GameObject[9];
                s.UpgradeItems = new UpgradeItemLogic[9];
                s.LoadingPage = new GameObject[9];
                for (int i = 0; i < 9; i++)
                {
                    CarType car = (CarType)i;
                    s.LoadingPage[i] = Obj("LoadingPage" + car, s.transform);
                    s.PageVehicles[i] = Obj("Page" + car, s.transform);
                    s.UpgradeItems[i] = Add<UpgradeItemLogic>("Upgrade" + car, s.PageVehicles[i].transform, u =>
                    {
                        u.UpgradeCarType = car;
                        u.UpgradeCarName = GlobalGameData.GetCarName(car);
                        // Types from LBJN onward are marked gold.
                        u.IsGold = car >= CarType.LBJN;
                        u.UnlockPrice = UnlockPrices[i];
                    }, "TotalCoinText", "TotalGoldCoinText");
                }
                s.TaskMan = missions.gameObject;
                s.Box = box.gameObject;
                s.TotalCoinText = coin;
                s.TotalGoldText = gold;
                s.YourCoinText = coin.GetComponent<SpriteText>();
                s.YourGoldCoinText = gold.GetComponent<SpriteText>();
            }, "TitleControl");
            // Store and title hold references to each other, so the title is made once the store
            // exists and is then assigned back.
            store.TitleControl = Add<TitleUIControl>("Title", null, t => t.StoreControl = store);

            Add<BuyItemLogic>("Items", null, b =>
            {
                b.theStoreMenu = store;
                b.TotalCoinText = coin;
                b.TotalGoldCoinText = gold;
                b.MagnetUpgradePrice = new[] { 0, 2000, 4000, 8000, 16000 };
            });
            Add<BuyCoinLogic>("Coins", null, b =>
            {
                b.TotalCoinText = coin;
                b.TotalGoldCoinText = gold;
                // Parallel arrays over eight coin offers: the price string, the SpriteText showing
                // it, the coins added and the gold added. Offers 1 to 3 add coins, 4 to 7 add
                // gold, and offer 0 adds neither.
                b.CoinPrices = new[] { "$1.99", "$0.99", "$2.99", "$4.99", "$0.99", "$2.99", "$4.99", "$9.99" };
                b.CoinTexts = Enumerable.Range(0, 8).Select(i => Add<SpriteText>("CoinPrice" + i, b.transform)).ToArray();
                b.AddCoinCount = new[] { 0, 10000, 35000, 80000, 0, 0, 0, 0 };
                b.AddGoldCoinCount = new[] { 0, 0, 0, 0, 100, 350, 800, 2000 };
            });
            Add<BuyGameLife>("Lives", null, b =>
            {
                b.TotalGoldCoinText = gold;
                // Five life packs, each count paired with the price at the same index.
                b.gameLifeNum = new[] { 1, 3, 5, 10, 20 };
                b.gameLifePrice = new[] { 10, 25, 40, 75, 140 };
            });
            // Six life icons, Life0 to Life5.
            Add<GameLifeTimeCounter>("LifeCounter", null, l => l.iconLife = Enumerable.Range(0, 6).Select(i => Obj("Life" + i, l.transform)).ToArray());
            // Hidden once every object these paths name exists.
            Hide("Title/BlackMask", "Title/MoreGameDlg", "Title/LoadingPage", "Title/LoadingPageText", "Store/BlackMask", "Store/DayReward",
                "Store/PageItems", "Store/PageGetCoins", "Store/PageGetGameLife", "Store/LoadingPageText", "Store/GuideObj", "Store/Guide_Focus",
                "Coins/JFQDesc", "Coins/JFQAddCoin", "Coins/PleaseWaitDialog", "Coins/BlackMask");
            // Deactivates, with their children, each vehicle's loading page, the guide dialog
            // steps and every upgrade item's info page.
            foreach (GameObject g in store.LoadingPage.Concat(store.Guide_DialogStep).Concat(store.UpgradeItems.Select(u => u.InfoPage))) g.SetActiveRecursively(false);
        }
    }
}

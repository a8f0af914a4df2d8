/*
 * Holds the game's shared state as static fields: per-run counters, best records, coin and item
 * counts, tuning values for fuel, speed and lives, and fixed identifiers for purchases and
 * leaderboards. A run starts from ResetValue, which returns the ThisTime counters to their start
 * values and deactivates the current TaskManager. During play, other scripts write the counters
 * directly or through RefreshCombo and RefreshOneTimeBoost, which keep only the largest value
 * seen. At the end, UpdateBestRecord compares three counters with the bests saved in PlayerPrefs,
 * adds to running totals and reports the bests through GameCenterBinding. Because every field is
 * static, values live on across scene loads until something overwrites them.
 */
using UnityEngine;
using System;

public static class GlobalGameData
{
    /// <summary>
    /// Call before each run. It resets the per-run counters and flags listed below. IsInNoHitState
    /// goes back to true, not false. Best records, totals, TotalCoin and the item counts are not
    /// touched here.
    /// </summary>
    public static void ResetValue()
    {
        ThisTimeTankBulletKill = 0;
        CurrentRunDistance = 0.0f;
        ThisTimeBoostRunDistance = 0.0f;
        ThisTimeOneTimeBoostRunDistance = 0.0f;
        DeltaDistance = 0;
        ThisTimeCoin = 0;
        ThisTimeHitCarCount = 0;
        ThisTimeHitYunChaoCheCount = 0;
        ThisTimeHitJingCheCount = 0;
        ThisTimeHitDaKaCheCount = 0;
        ThisTimeHitTankCount = 0;
        ThisTimeHitByYunShiCount = 0;
        ThisTimeHitLuZhangCount = 0;
        ThisTimeNoHitRunDistance = 0.0f;
        IsInNoHitState = true;
        IsUsedFuHuo = false;
        ThisTimeEscapeUFOCount = 0;
        ThisTimeCombo = 0;
        ThisTimeJumpPressCar=0;
        ThisTimeJumpTime=0;
        FlyDead=false;
        IsToShowPromptRating = false;

        //task
        if (CurTaskManager != null)
        {
            // The null check lets this run before any TaskManager is assigned. The manager's
            // pre-run state is reset first, and then its whole object tree is deactivated with the
            // older recursive activation call.
            CurTaskManager.ResetCurTaskPreState();
            CurTaskManager.gameObject.SetActiveRecursively(false);
        }

    }

    /// <summary>
    /// Per-run jump counters and the FlyDead flag. ResetValue clears them, but no best record or
    /// total in this file uses them.
    /// </summary>
    public static int ThisTimeJumpPressCar;
    public static int ThisTimeJumpTime;
    public static bool FlyDead;



    /// <summary>
    /// Start values for the game and gaming state. Any script may overwrite these plain fields.
    /// </summary>
    public static GameState CurGameState = GameState.Gaming;
    public static GamingState CurGamingState = GamingState.Normal;
    /// <summary>
    /// The player's car for the current run. GoldControl, LuZhangControl and MoveTo read it in
    /// Update or on collision without a null check, so it must be assigned before those objects are
    /// active.
    /// </summary>
    public static CarControl CurrentCarObject = null;
    /// <summary>
    /// Three default upgrade rows of nine entries each. Nothing in this file indexes them.
    /// </summary>
    public static int[] DefaultCarUpgrades1 = new int[] { 1, 2, 1, 2, 5, 3, 5, 7, 7 };
    public static int[] DefaultCarUpgrades2 = new int[] { 1, 1, 3, 2, 5, 3, 5, 2, 7 };
    public static int[] DefaultCarUpgrades3 = new int[] { 1, 2, 2, 3, 5, 3, 5, 3, 7 };
    /// <summary>
    /// Accumulates in raw units. UpdateBestRecord saves it unchanged and multiplies by 10 only when
    /// reporting to the leaderboard.
    /// </summary>
    public static float CurrentRunDistance = 0.0f; //  传输时需要转换成(int)(CurrentRunDistance/10)
    public static float DeltaDistance = 0.0f;

    public static float ThisTimeBoostRunDistance = 0.0f;       //累计加速奔跑距离
    /// <summary>
    /// Meant to hold the longest single boost of the run. RefreshOneTimeBoost never lets it go
    /// down.
    /// </summary>
    public static float ThisTimeOneTimeBoostRunDistance = 0.0f;//单次加速奔跑最大距离
    /// <summary>
    /// Hit counters per obstacle kind, named as they stand. Of these, only ThisTimeHitCarCount
    /// feeds UpdateBestRecord and the TotalHitCar sum.
    /// </summary>
    public static int ThisTimeHitCarCount = 0;
    public static int ThisTimeHitYunChaoCheCount = 0;
    public static int ThisTimeHitJingCheCount = 0;
    public static int ThisTimeHitDaKaCheCount = 0;
    public static int ThisTimeHitTankCount = 0;
    public static int ThisTimeHitByYunShiCount = 0;
    public static int ThisTimeHitLuZhangCount = 0;
    public static float ThisTimeNoHitRunDistance = 0.0f;       //单次无碰撞奔跑最大距离
    /// <summary>
    /// True at the start of every run after ResetValue.
    /// </summary>
    public static bool IsInNoHitState = true;
    public static int ThisTimeTankBulletKill = 0;
    public static bool IsUsedFuHuo = false;
    public static int ThisTimeEscapeUFOCount = 0;
    /// <summary>
    /// Holds the highest combo of the run, not the current chain, because RefreshCombo keeps the
    /// maximum.
    /// </summary>
    public static int ThisTimeCombo = 0;

    //最佳记录
    public static float BestRunDistance = 0.0f;  //   (int)( CurrentRunDistance/10) > BestRunDistance
    public static float BestBoostRunDistance = 0.0f;      //累计加速奔跑最大距离
    public static float BestOneTimeBoostRunDistance = 0.0f;//单次加速奔跑最大距离
    /// <summary>
    /// Of the Best fields, only BestRunDistance, BestHitCarCount and BestCombo are saved and
    /// reloaded by UpdateBestRecord. The others are not touched in this file.
    /// </summary>
    public static int BestHitCarCount = 0;
    public static int BestHitYunChaoCheCount = 0;
    public static int BestHitJingCheCount = 0;
    public static int BestHitDaKaCheCount = 0;
    public static int BestHitHitTankCount = 0;
    public static float BestNoHitRunDistance = 0.0f;
    public static int BestEscapeUFOCount = 0;
    public static int BestCombo = 0;

    /// <summary>
    /// GoldControl adds each collected coin's value here. ResetValue zeroes it each run; the Total
    /// fields keep their values.
    /// </summary>
    public static int ThisTimeCoin = 0;
    public static int thisTimeCoinGold = 0;
    public static int TotalCoin = 0;
    public static int TotalGoldCoin = 0;


    public static CarType CurrentCarType = CarType.Fly;

    public static bool GoToStoreVehicle = true;//开启虚拟店直接跳到vehicle ，一轮之后关闭

    public static int ItemLifeCount = 0;
    public static int ItemOpenDashCount = 0;
    public static int ItemMegaOpenDashCount = 0;
    public static int ItemCoinDoubleCount = 0;

    public static GameObject CurFeiDie = null;

    //任务
    public static TaskManager CurTaskManager;
    public static int[] TaskIndexes = new int[3] { 0, 1, 2 };   //0: speed 1: target 2: script

    /// <summary>
    /// Five increasing durations, from 15 to 40. Any code that indexes this array must stay within
    /// 0 to 4.
    /// </summary>
    public static float[] MagnetLastTime = new float[5] { 15.0f, 20.0f, 25.0f, 30.0f, 40.0f };

    public static bool StorePageBlockUI = false;

    public static bool HaveComboLine = false;

    public static bool IsInGuide = false;//是否开启了“小白引导”
    public static int GuideCarStep = 0;

    public static bool IsTryingCar = false;
    public static bool IsStoreInGuide = false;
    public static int[] OverBox = new int[5];
    public static bool IsOpeningBox = false;
    public static bool IsGoToStore = false;



    /// <summary>
    /// 音效的值分为0和1 
    /// 1表示音效开启 
    /// </summary>
    public static int IsAudioOn = 1;
    /// <summary>
    /// 背景音乐的值分为0和1
    /// 当背景音乐的值为0时则代表背景音乐为播放状态
    /// 当背景音乐的值为1时则代表背景音乐为静音状态
    /// </summary>
    public static int IsMuteAudioBG = 0;
    public static int PromptRatingCoinCount = 600;
    /// <summary>
    /// Cleared by ResetValue at the start of each run.
    /// </summary>
    public static bool IsToShowPromptRating = false;
    /// <summary>
    /// 注册账号等待时间
    /// </summary>
    public static int waitingTimeRegister = 2;

    public static bool isGameLoadingScene = true;

    public static bool isDebugModeOpen=false;

    public static bool isLifeCountItem = false;

    /// <summary>
    /// fuel related
    /// </summary>
    public static bool isRegisteredUser=false;
    public static string userName;//user nickname
    /// <summary>
    /// Current and maximum fuel start at zero and are filled elsewhere. The reduce ratio and alert
    /// level are small values below one, unlike the base capacities, which run from 100 to 130.
    /// </summary>
    public static float fuelCapacityCurrent = 0;
    public static float fuelCapacityMax = 0;
    public static float fuelCapacityReduceRatio = 0.07f;
    /// <summary>
    /// Base fuel capacity per car, with suffixes matching the CarType names.
    /// </summary>
    public static float fuelCapacityBase = 100;
    public static float fuelCapacityBase_Car7 = 100;
    public static float fuelCapacityBase_PiLi = 100;
    public static float fuelCapacityBase_Muscle = 115;
    public static float fuelCapacityBase_Fly = 130;
    public static float fuelCapacityBase_End = 115;
    public static float fuelCapacityBase_LBJN = 100;
    public static float fuelCapacityBase_Bat = 100;
    public static float fuelCapacityBase_Tank = 115;
    public static float fuelCapacityBase_Last = 130;
    public static float fuelCapacityAdd = 15;
    public static float fuelCapacityAddCar = 15;
    public static float fuelCapacityAlert = 0.15f;

    public static int currentDistanceIndex = 1;
    public static int addFuelDistanceFirst = 1350;
    /// <summary>
    /// Static initializers run in declaration order, so this copies 1350 from addFuelDistanceFirst
    /// once. Later changes to addFuelDistanceFirst do not reach it.
    /// </summary>
    public static int addFuelDistanceNext  = addFuelDistanceFirst;
    public static int addFuelDistanceLast = 0;
    public static int distanceCurrent = 0;
    public static bool isMeteorNormal = false;  

    public static float dropCoinDistanceBase = 300;
    public static int dropCoinNumb = 5;
    public static float dropCoinOffset = 0.5f;

    public static float timeSpanGetLife=8.0f;
    public static int lifeMax = 6;
    /// <summary>
    /// Also copied once at type initialization, so it starts at 6.
    /// </summary>
    public static int lifeCurrent = lifeMax;
    /// <summary>
    /// DateTime is a struct, so both fields hold default(DateTime) until they are assigned.
    /// </summary>
    public static DateTime curNetworkTime ;
    public static DateTime curLocalTime ;

    //单次小加速
    public static float AddSmallSpeed_Car = 0.2f;   // DashValue
    public static float AddSmallTime_Car = 1.0f;
    public static float TotalSmallTime = 0;
    public static float TotalSmallSpeed = 0;
    public static bool IsWakeFlowDashing = false;
    public static bool isCarDashing = false;//实时加速，小加速

    /// <summary>
    /// 前提：4段，每辆车的加速段数都为4
    /// </summary>
    //小车7
    public static float addSpeedCar7 = 0;////每辆车的initialSpeed为0时的值
    //pili
    public static float addSpeedPiLi = 0;
    //肌肉
    public static float addSpeedMuscle = 0;
    //飞天
    public static float addSpeedFly = 0;
    //终结者
    public static float addSpeedEnd = 0;
    //炉边警车
    public static float addSpeedLBJN = 0;

    //蝙蝠车
    public static float addSpeedBat = 0;
    //坦克
    public static float addSpeedTank = 0;
    //超级乃杉
    public static float addSpeedLast = 0;

    /// <summary>
    /// Upper bound for the per-car addSpeed fields, all of which start at 0.
    /// </summary>
    public static float addSpeedMax = 5;


    //速度
    public static float MinSpeedXCar7 = 5.0f;
    /// <summary>
    /// Per-car speed range. Each min/max pair feeds the matching addSpeedRatio below.
    /// </summary>
    public static float MinSpeedXPiLi = 5.5f;
    public static float MinSpeedXMuscle = 5.0f;
    public static float MinSpeedXFly = 5.0f;
    public static float MinSpeedXEnd = 4.0f;
    public static float MinSpeedXLBJN = 6.0f;
    public static float MinSpeedXBat = 5.5f;
    public static float MinSpeedXTank = 4.5f;
    public static float MinSpeedXLast = 5.0f;

    public static float MaxSpeedXCar7 = 7.0f;
    public static float MaxSpeedXPiLi = 8.0f;
    public static float MaxSpeedXMuscle = 7.0f;
    public static float MaxSpeedXFly = 7.0f;
    public static float MaxSpeedXEnd = 6.0f;
    public static float MaxSpeedXLBJN = 9.0f;
    public static float MaxSpeedXBat = 8.0f;
    public static float MaxSpeedXTank = 6.5f;
    public static float MaxSpeedXLast = 8.0f;

    public static float addSpeedRatio = 0.2f;//加速档位设置

    /// <summary>
    /// Splits each car's speed range into four equal steps. For Car7, (7 - 5) / 4 = 0.5; for LBJN,
    /// (9 - 6) / 4 = 0.75. These are computed once at type initialization, so later edits to the
    /// Min or Max fields do not update them.
    /// </summary>
    public static float addSpeedRatio_Car7 = (MaxSpeedXCar7 - MinSpeedXCar7) / 4f;
    public static float addSpeedRatio_PiLi = (MaxSpeedXPiLi - MinSpeedXPiLi) / 4f;
    public static float addSpeedRatio_Muscle = (MaxSpeedXMuscle - MinSpeedXMuscle) / 4f;
    public static float addSpeedRatio_Fly = (MaxSpeedXFly - MinSpeedXFly) / 4f;
    public static float addSpeedRatio_End = (MaxSpeedXEnd - MinSpeedXEnd) / 4f;
    public static float addSpeedRatio_LBJN = (MaxSpeedXLBJN - MinSpeedXLBJN) / 4f;
    public static float addSpeedRatio_Bat = (MaxSpeedXBat - MinSpeedXBat) / 4f;
    public static float addSpeedRatio_Tank = (MaxSpeedXTank - MinSpeedXTank) / 4f;
    public static float addSpeedRatio_Last = (MaxSpeedXLast - MinSpeedXLast) / 4f;

    public static bool IsProductListReceived = false;

    public static string URL_WeiBo = "http://weibo.com/studio-example";

    /// <summary>
    /// dragon ad
    /// </summary>
    public static bool IsADShowed = false;

    /// <summary>
    /// banner wielding ad sdk
    /// </summary>
    public static bool IsUsingAdWall = true;
  
    public static bool IsInDebug = false;
    public static float Sensitivity = 0.4f;

    /// <summary>
    /// Eight empty strings, the same length as IAP_GetCoinIDs. Code that fills them must keep to
    /// indices 0 to 7.
    /// </summary>
    public static string[] CoinPrices = new string[8] { string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty };

    /// <summary>
    /// Maps each of the nine CarType cases to a string equal to its enum name. Any other value
    /// gives an empty string instead of throwing.
    /// </summary>
    public static String GetCarName(CarType carType)
    {
        switch (carType)
        {
            case CarType.Car7:
                return "Car7";
            case CarType.PiLi:
                return "PiLi";
            case CarType.Muscle:
                return "Muscle";
            case CarType.Fly:
                return "Fly";
            case CarType.End:
                return "End";
            case CarType.LBJN:
                return "LBJN";
            case CarType.Bat:
                return "Bat";
            case CarType.Tank:
                return "Tank";
            case CarType.Last:
                return "Last";
            default:
                return string.Empty;
        }
    }

    public static int DeadTime = 0;

    /// <summary>
    /// Read by GoldControl only when a coin starts or is reset. Changing it mid-run affects only
    /// coins started afterwards.
    /// </summary>
    public static bool IsHaveDoubleCoin = false;

    public static string ThisGameURL ="https://play.google.com/store/apps/details?id=com.example.game";

    public static string URL_NinjaMustDie = "http://itunes.apple.com/us/app/ninja-must-die-free/id563797303?ls=1&mt=8";
    public static string URL_NinjaEye = "http://itunes.apple.com/us/app/wheres-ninja/id543098541?ls=1&mt=8";
    public static string URL_HungryBirds = "http://itunes.apple.com/us/app/hungry-birds/id527090288?ls=1&mt=8";
    public static string URL_Santa = "http://itunes.apple.com/us/app/a-santa-is-coming/id488773032?ls=1&mt=8";


    //广告墙
    public static string AdWall = "AdWall";
    public static string AdWallAdId = "YOUR_ADWALL_APP_ID";//应用墙 绿色大按钮

    public static string[] IAP_GetCoinIDs = new string[8] { "DoubleCoins", "BuySilver1", "BuySilver2",
                                                            "BuySilver3", "BuyGold1", "BuyGold2", "BuyGold3", "UltimatePack" };

    /// <summary>
    /// Leaderboard IDs passed to GameCenterBinding.reportScore in UpdateBestRecord.
    /// </summary>
    public static string LBID_BestRunDistance = "TheEndEscape_BestRunDistance";
    public static string LBID_BestCombo = "TheEndEscape_BestCombo";
    public static string LBID_BestHitCarCount = "TheEndEscape_BestHitCarCount";




    public static bool IsEnglishVersion=true;



    /// <summary>
    /// Example: calls with 4, then 9, then 3 leave ThisTimeCombo at 9.
    /// </summary>
    public static void RefreshCombo(int newCombo)
    {
        ThisTimeCombo = Mathf.Max(ThisTimeCombo, newCombo);
    }

    /// <summary>
    /// Same maximum rule as RefreshCombo: a shorter boost never lowers the recorded one.
    /// </summary>
    public static void RefreshOneTimeBoost(float boostDistance)
    {
        ThisTimeOneTimeBoostRunDistance = Mathf.Max(ThisTimeOneTimeBoostRunDistance, boostDistance);
    }

    /// <summary>
    /// Writes PlayerPrefs and the in-memory best only when the new value is strictly greater; a tie
    /// leaves both unchanged. The float and int overloads use SetFloat and SetInt, so each key must
    /// be read back with the matching getter.
    /// </summary>
    private static void UpdateSingleRecord (float curValue, ref float bestValue, string key)
    {
        if (curValue > bestValue)
        {
            PlayerPrefs.SetFloat(key, curValue);
            bestValue = curValue;
        }
    }

    private static void UpdateSingleRecord (int curValue, ref int bestValue, string key)
    {
        if (curValue > bestValue)
        {
            PlayerPrefs.SetInt(key, curValue);
            bestValue = curValue;
        }
    }

    /// <summary>
    /// Call once per finished run. A second call adds the same run to the totals again, while the
    /// best checks give the same result when repeated.
    /// </summary>
    public static void UpdateBestRecord()
    {
        UpdateSingleRecord (CurrentRunDistance, ref BestRunDistance, "BestRunDistance");
        UpdateSingleRecord(ThisTimeHitCarCount, ref BestHitCarCount, "BestHitCarCount");
        UpdateSingleRecord(ThisTimeCombo, ref BestCombo, "BestCombo");
        
        // Each total is read, increased and written back, with 0 as the default the first time.
        PlayerPrefs.SetFloat("TotalRunDistance", PlayerPrefs.GetFloat("TotalRunDistance", 0.0f) + CurrentRunDistance);
        PlayerPrefs.SetInt("TotalHitCar", PlayerPrefs.GetInt("TotalHitCar", 0) + ThisTimeHitCarCount);

        // After any writes, the fields are reloaded so they hold exactly what PlayerPrefs now
        // stores.
        BestRunDistance = PlayerPrefs.GetFloat("BestRunDistance", 0.0f);
        BestCombo = PlayerPrefs.GetInt("BestCombo", 0);
        BestHitCarCount = PlayerPrefs.GetInt("BestHitCarCount", 0);

        // Distance is reported as an integer count of tenths. A best of 123.47 becomes 1234, and
        // the cast drops anything past one decimal.
        GameCenterBinding.reportScore((int)(BestRunDistance * 10.0f), LBID_BestRunDistance);
        GameCenterBinding.reportScore(BestCombo, LBID_BestCombo);
        GameCenterBinding.reportScore(BestHitCarCount, LBID_BestHitCarCount);

        Debug.Log("GlobalGameData  TotalRunDistance = " + PlayerPrefs.GetFloat("TotalRunDistance", 0.0f) + "  ,  " + Time.time);

    }

    /// <summary>
    /// Treats the screen as a tablet when width divided by height is strictly between 0.7 and 0.8.
    /// For example, 768 x 1024 gives 0.75 and returns true, 640 x 1136 gives about 0.56 and returns
    /// false, and a landscape 1024 x 768 gives 1.33 and also returns false.
    /// </summary>
    public static bool IsIpad()
    {


        float width = Screen.width;
        float height = Screen.height;
        if (width / height > 0.7f && width / height < 0.8f)
        {
            return true;
        }
        
        return false;
    }
}

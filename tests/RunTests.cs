/*
 * Drives runs of the Game scene by moving the car, setting GlobalGameData statics and sending UI
 * messages, then checks the game's counters, saved PlayerPrefs, HUD texts and renderer values.
 * StartRun passes the guide flags, turns off every object named Gen_ and MeteorShower unless
 * traffic is wanted, and waits three seconds past the opening, so only what a test spawns meets
 * the car. Spawn takes a pooled prefab from RecycleAllResources at a distance ahead of the car on
 * x, on the ground, in a chosen z lane. DriveTo assumes that CurrentRunDistance moves one for one
 * with the car's x, and the HUD shows it times ten.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
    /// <summary>
    /// This is read anew on each use, so after a restart it gives the new scene's car.
    /// </summary>
    static CarControl Car { get { return GlobalGameData.CurrentCarObject; } }

    /// <summary>A run after its opening, the road's generators off unless wanted, so what a test places is all there is.</summary>
    static CarControl StartRun(bool traffic = false, Action<Action<string, int>> more = null)
    {
        // The more action runs after the guide flags are set, so it can override them and set
        // statics that survive Play.Start's reset.
        Play.Start("Game", set => { set("IsGuidePass", 1); set("StoreGuideOver", 1); if (more != null) more(set); });
        // The generators are switched off after Play.Start's single frame and before any further
        // time runs, so nothing spawns during the opening.
        if (!traffic)
            foreach (GameObject g in Host.Objects().Where(g => g.name.StartsWith("Gen_") || g.name == "MeteorShower")) g.SetActive(false);
        Play.Wait(3);
        return Car;
    }

    static GameObject Spawn(string key, float ahead, float z = 0)
    {
        return RecycleAllResources.Instance.GetAPrefabResource(key, new Vector3(Car.transform.position.x + ahead, 0, z));
    }

    [Fact]
    public void TheChosenCarOpensThenDrivesBoostsAndSteers()
    {
        StartRun(more: set => { set("UsingCar", (int)CarType.PiLi); GlobalGameData.addSpeedPiLi = 2; });
        Assert.Equal("Player_PiLi", Car.name);
        Assert.True(Car.gameObject.activeInHierarchy);
        // The upgrade set in the callback raises the top speed by 2 steps of addSpeedRatio.
        Assert.Equal(GlobalGameData.MaxSpeedXPiLi + 2 * GlobalGameData.addSpeedRatio, Car.MaxSpeedX, 3);
        Play.Wait(2);
        // Without a touch, the speed settles at MinSpeedX.
        Assert.Equal(Car.MinSpeedX, Car.Speed.x, 3);

        Input.Touch(true);
        Play.Wait(2);
        Assert.True(Car.IsBoosting);
        Assert.Equal(Car.MaxSpeedX, Car.Speed.x, 3);
        Input.Touch(false);
        Play.Wait(0.1f);
        // Releasing the touch leaves both boost distances counted, each above 10 after two seconds
        // at top speed.
        Assert.True(GlobalGameData.ThisTimeOneTimeBoostRunDistance > 10);
        Assert.True(GlobalGameData.ThisTimeBoostRunDistance > 10);

        Input.Press(KeyCode.LeftArrow);
        Play.Wait(1);
        Input.Release(KeyCode.LeftArrow);
        // A second of LeftArrow takes the car all the way to MaxZ.
        Assert.Equal(Car.MaxZ, Car.transform.position.z, 3);
        // The label is allowed to trail the live distance times ten by up to 5.
        Assert.InRange(int.Parse(Play.Text("UI/Distance")), (int)(GlobalGameData.CurrentRunDistance * 10) - 5, (int)(GlobalGameData.CurrentRunDistance * 10));
    }

    /// <summary>Puts the car at this distance of the run, with fuel for the way.</summary>
    static void DriveTo(float distance)
    {
        GlobalGameData.fuelCapacityCurrent = 10000;
        // For example, at a distance of 40, DriveTo(200.5) moves the car forward by 160.5. The
        // fuel is topped up first so the jump cannot end the run.
        Car.transform.position += new Vector3(distance - GlobalGameData.CurrentRunDistance, 0, 0);
    }

    /// <summary>
    /// Returns 0 while a tip is hidden.
    /// </summary>
    static float Alpha(string obj) { return Play.Get<Renderer>(obj).material.color.a; }

    [Fact]
    public void TheRoadLoopsTrafficComesAndTheSpeedStepsUpWithItsTips()
    {
        StartRun(traffic: true);
        Play.Wait(4);
        // Traffic is recognised by its prefab names with (Clone) added, matched against the enemy
        // manager's list.
        string[] traffic = Play.Get<GeneratePrefabLogic>("Gen_Normal").PrefabObjs.Select(p => p.name + "(Clone)").ToArray();
        Assert.Contains(Play.Get<EnemyManager>("EnemyManager").EnemyCarList, c => traffic.Contains(c.name));
        // The generators are stopped again so the speed checks run on an empty road.
        foreach (GameObject g in Host.Objects().Where(g => g.name.StartsWith("Gen_"))) g.SetActive(false);

        float min = Car.MinSpeedX;
        DriveTo(200.5f);
        Play.Wait(0.5f);
        // Passing 200 raises MinSpeedX by one addSpeedRatio_Car7 step and fades in only the
        // speed-up tip, which is gone two seconds later.
        Assert.Equal(min + GlobalGameData.addSpeedRatio_Car7, Car.MinSpeedX, 3);
        Assert.True(Alpha("UI/TipSpeedUp") > 0);
        Assert.Equal(0f, Alpha("UI/TipSpeedMax"));
        Play.Wait(2);
        Assert.Equal(0f, Alpha("UI/TipSpeedUp"));
        // The three road pieces, sorted by x, sit 5.16 apart, and the first one is 2 to 7.16
        // behind the camera, so the road keeps moving along with the camera.
        float[] road = Enumerable.Range(0, 3).Select(i => Example.Stage.Find("Road" + i).transform.position.x).OrderBy(x => x).ToArray();
        Assert.InRange(road[0], Camera.main.transform.position.x - 7.16f, Camera.main.transform.position.x - 2f);
        Assert.Equal(5.16f, road[1] - road[0], 3);
        Assert.Equal(5.16f, road[2] - road[1], 3);

        DriveTo(1000.5f);
        Play.Wait(0.5f);
        // At 1000.5 the minimum speed has reached the car's original top speed and the max tip
        // shows. At 1200.5 neither tip shows again.
        Assert.Equal(Car.orignMaxSpeedX, Car.MinSpeedX, 3);
        Assert.True(Alpha("UI/TipSpeedMax") > 0);
        Play.Wait(2);
        Assert.Equal(0f, Alpha("UI/TipSpeedMax"));
        DriveTo(1200.5f);
        Play.Wait(0.5f);
        Assert.Equal(0f, Alpha("UI/TipSpeedMax"));
        Assert.Equal(0f, Alpha("UI/TipSpeedUp"));
    }

    [Fact]
    public void HittingAPooledPoliceCarCountsItComboAndCoins()
    {
        StartRun();
        // Lane z 0 is the car's lane after the opening, so the car hits what is spawned 1.5 ahead
        // within a second.
        GameObject police = Spawn("Car_JingChe", 1.5f);
        Play.Wait(1);
        Assert.Equal(1, GlobalGameData.ThisTimeHitCarCount);
        Assert.Equal(1, GlobalGameData.ThisTimeHitJingCheCount);
        Assert.Equal(1, GlobalGameData.ThisTimeCombo);
        Assert.False(GlobalGameData.IsInNoHitState);
        Play.Wait(2);
        // The coins are paid some time after the hit, so the count is read after two more seconds
        // and compared with the HUD text.
        Assert.True(GlobalGameData.ThisTimeCoin >= 2);
        Assert.Equal(GlobalGameData.ThisTimeCoin.ToString(), Play.Text("UI/CoinCountText"));

        Spawn("Car_Normal_A", 1.5f);
        Play.Wait(1);
        // A second hit raises the combo to 2 and shows it in ComboCount.
        Assert.Equal(2, GlobalGameData.ThisTimeCombo);
        Assert.Equal("2", Play.Text("ComboCount"));
    }

    [Fact]
    public void SlipstreamBehindABigCarRaisesTheTopSpeedAndTheThirdDashes()
    {
        StartRun();
        float top = Car.orignMaxSpeedX;
        Spawn("Car_Bus", 2.5f);
        Play.Wait(0.6f);
        // Following a Car_Bus spawned 2.5 ahead raises MaxSpeedX by AddSmallSpeed_Car and sets
        // IsWakeFlowDashing within 0.6 seconds.
        Assert.Equal(top + GlobalGameData.AddSmallSpeed_Car, Car.MaxSpeedX, 3);
        Assert.True(GlobalGameData.IsWakeFlowDashing);

        // Presetting two slipstreams' worth of speed and time makes the next one the third. Car
        // and Car_HuoChe are both put in lane z 0.3.
        GlobalGameData.TotalSmallSpeed = 2 * GlobalGameData.AddSmallSpeed_Car;
        GlobalGameData.TotalSmallTime = 2;
        Spawn("Car_HuoChe", 2.5f, 0.3f);
        Car.transform.position = new Vector3(Car.transform.position.x, 0, 0.3f);
        Play.Wait(0.6f);
        Assert.True(GlobalGameData.isCarDashing);
        Assert.Equal(0, GlobalGameData.TotalSmallSpeed);
        // The third slipstream starts a dash, clears the total and brings the top speed back to
        // its original value.
        Assert.Equal(top, Car.MaxSpeedX, 3);
    }

    [Fact]
    public void BigCarsMeteorsAndRoadblocksHurtAndAreCounted()
    {
        StartRun();
        Renderer hp = Play.Get<Renderer>("GameUI/HPObject");
        Spawn("Car_Bus", 0.6f);
        Play.Wait(0.2f);
        // A Car_Bus 0.6 ahead is hit at once. The HP bar's texture offset moves above 0 and the
        // car is not made hit-proof.
        Assert.True(hp.material.mainTextureOffset.x > 0);
        Assert.False(GlobalGameData.IsInNoHitState);

        Car.transform.position += new Vector3(3, 0, 0);
        // The car is first moved 3 forward, clear of the bus. Then the first child of the YunShi
        // object is placed on the car, and the hit is counted.
        Spawn("YunShi", 0).transform.GetChild(0).position = Car.transform.position;
        Play.Wait(0.1f);
        Assert.Equal(1, GlobalGameData.ThisTimeHitByYunShiCount);

        // LuZhang_A is instantiated from the scenes' pool dictionary rather than taken from
        // RecycleAllResources.
        UnityEngine.Object.Instantiate(Example.Scenes.pool["LuZhang_A"], Car.transform.position + new Vector3(0.5f, 0, 0), Quaternion.identity);
        Play.Wait(0.3f);
        Assert.Equal(1, GlobalGameData.ThisTimeHitLuZhangCount);
    }

    [Fact]
    public void FuelBurnsAGasCarRefillsItAndTheStageAdvances()
    {
        StartRun();
        Assert.Equal(100, GlobalGameData.fuelCapacityMax);
        Car.transform.position += new Vector3(130 - GlobalGameData.CurrentRunDistance, 0, 0);
        Play.Wait(0.1f);
        // At 130 the base tank of 100 is down to between 5 and 10.
        Assert.InRange(GlobalGameData.fuelCapacityCurrent, 5, 10);
        Play.Wait(6);
        Assert.False(Car.IsDead);
        Assert.True(GlobalGameData.distanceCurrent > 1500);
        // Six seconds later the car is still alive and has more than 80 fuel, the second stage has
        // begun and isMeteorNormal is on.
        Assert.True(GlobalGameData.fuelCapacityCurrent > 80);
        Assert.Equal(2, GlobalGameData.currentDistanceIndex);
        Assert.True(GlobalGameData.isMeteorNormal);
    }

    [Fact]
    public void TheGasCarComesClearOfATruckStandingOnItsSpot()
    {
        StartRun(more: set => set("ItemMegaOpenDashCount", 1));
        Play.Tap("GameUI", "OnUseMegaDash");
        // addFuelDistanceNext counts in tenths, so it is divided by ten and the car stops 0.6
        // short: a mark of 1500 gives 149.4.
        DriveTo(GlobalGameData.addFuelDistanceNext / 10f - 0.6f);
        Play.Wait(0.05f);
        // A mega dash reaches the mark on the base tank's fuel, trucks in the lane just ahead of the nose and a few units on:
        // the gas car comes between them, clear of both and within the dash's reach.
        GlobalGameData.fuelCapacityCurrent = 6;
        // Two Car_KaChe are placed in the car's lane, at 1.2 and 2.9 ahead.
        Spawn("Car_KaChe", 1.2f, Car.transform.position.z);
        Spawn("Car_KaChe", 2.9f, Car.transform.position.z);
        Play.Wait(1);
        Assert.False(Car.IsDead);
        Assert.True(GlobalGameData.fuelCapacityCurrent > 80);
    }

    [Fact]
    public void ADroppedItemAndRoadCoinsAreCollectedAndTheMagnetPullsCoinsIn()
    {
        StartRun();
        // DriveTo stops just short of 29.9 and later of 59.9. Each time, the coins counted after
        // three seconds below the hundreds go up by dropCoinNumb.
        DriveTo(29.9f);
        Play.Wait(3);
        // The distance bonuses are hundreds; the road's silver coins are one each.
        Assert.Equal(GlobalGameData.dropCoinNumb, GlobalGameData.ThisTimeCoin % 100);

        // The car moves to lane z 0.3 and the magnet item car is placed 4 ahead in the same lane.
        // OnHit is called directly with a point 0.1 behind it in z.
        Car.transform.position += new Vector3(0, 0, 0.3f);
        GameObject itemCar = (GameObject)UnityEngine.Object.Instantiate(Example.Scenes.pool["ItemCar_Magnet"], Car.transform.position + new Vector3(4, 0, 0), Quaternion.identity);
        Play.Wait(0.1f);
        itemCar.GetComponent<CarEnemyControl>().OnHit(itemCar.transform.position - new Vector3(0, 0, 0.1f), 1, false);
        Play.Wait(2);
        Assert.True(Car.HaveCoinCollectionTime > 0);

        DriveTo(59.9f);
        Play.Wait(0.1f);
        // The car goes back to lane z 0 before the coins pass. The test expects the magnet to
        // bring them in from the lane the car left.
        Car.transform.position -= new Vector3(0, 0, 0.3f);
        Play.Wait(3);
        Assert.Equal(2 * GlobalGameData.dropCoinNumb, GlobalGameData.ThisTimeCoin % 100);
    }

    [Fact]
    public void TheHudPausesResumesAndPaysTheDistanceBonus()
    {
        StartRun();
        Car.transform.position += new Vector3(19.5f, 0, 0);
        Play.Wait(2);
        // Driving 19.5 forward for two seconds pays a distance bonus of at least 100 coins.
        Assert.True(GlobalGameData.ThisTimeCoin >= 100);

        Play.Tap("GameUI", "OnPause");
        Play.Wait(0.2f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Example.Stage.Find("ResumeDlg").activeInHierarchy);
        float x = Car.transform.position.x;
        Play.Wait(1);
        // With timeScale at 0 the car does not move during a one-second wait, and OnResume sets
        // the scale back to 1.
        Assert.Equal(x, Car.transform.position.x);
        Play.Tap("GameUI", "OnResume");
        Assert.Equal(1, Time.timeScale);
        Play.Wait(0.5f);
        Assert.True(Car.transform.position.x > x);
    }

    [Fact]
    public void DashItemsDashAndAreSpent()
    {
        StartRun(more: set => { set("ItemOpenDashCount", 1); set("ItemMegaOpenDashCount", 1); });
        Play.Tap("GameUI", "OnUseDash");
        Assert.True(Car.IsOpening);
        Assert.True(GlobalGameData.isCarDashing);
        // OnUseDash spends the item and starts both the opening and the dash.
        Assert.Equal(0, PlayerPrefs.GetInt("ItemOpenDashCount"));
        Play.Tap("GameUI", "OnUseMegaDash");
        // A mega dash pressed while the dash is running leaves its item unspent.
        Assert.Equal(1, PlayerPrefs.GetInt("ItemMegaOpenDashCount"));
        Spawn("Car_Bus", 1);
        Play.Wait(0.5f);
        Assert.Equal(1, GlobalGameData.ThisTimeHitCarCount);
        // The bus is hit and counted but does not kill the car. After 25 seconds both the opening
        // and the dash are over.
        Assert.False(Car.IsDead);
        Play.Wait(25);
        Assert.False(Car.IsOpening);
        Assert.False(GlobalGameData.isCarDashing);
    }

    [Fact]
    public void ACrashWithRevivesAsksAndUseRecovers()
    {
        StartRun(more: set => set("ItemLifeCount", 1));
        GlobalGameData.fuelCapacityCurrent = 0.01f;
        Play.Wait(0.2f);
        // Running dry with a life item stops time and asks about recovering. OnUseRecover revives
        // the car, spends the item and sets IsUsedFuHuo.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Example.Stage.Find("AskRecoverDialog").activeInHierarchy);
        Play.Tap("GameUI", "OnUseRecover");
        Assert.False(Car.IsDead);
        Assert.True(Car.gameObject.activeInHierarchy);
        Assert.Equal(0, PlayerPrefs.GetInt("ItemLifeCount"));
        Assert.True(GlobalGameData.IsUsedFuHuo);
        Play.Wait(1);
        Assert.False(Car.IsDead);
    }

    [Fact]
    public void TheEndOfTheRunSavesRecordsAndCoinsAndChecksMissions()
    {
        StartRun(more: set => { set("TotalCoin", 1000); set("BestCombo", 40); });
        Car.transform.position += new Vector3(20 - GlobalGameData.CurrentRunDistance, 0, 0);
        Play.Wait(0.1f);
        // These values are set after the car has been moved and before the fuel is cut, so they
        // are part of what the end of the run saves.
        GlobalGameData.ThisTimeCoin = 25;
        GlobalGameData.thisTimeCoinGold = 5;
        GlobalGameData.fuelCapacityCurrent = 0.01f;
        Play.Wait(2);
        Assert.Equal(GlobalGameData.CurrentRunDistance, PlayerPrefs.GetFloat("BestRunDistance"), 3);
        // The run made no combo, so the stored 40 stays. 1125 is the stored 1000 plus 125 credited
        // by the end of the run.
        Assert.Equal(40, PlayerPrefs.GetInt("BestCombo"));
        Assert.Equal(1125, PlayerPrefs.GetInt("TotalCoin"));
        Assert.True(Example.Stage.Find("EndMenu").activeInHierarchy);
        Assert.Equal(((int)(GlobalGameData.CurrentRunDistance * 10)).ToString(), Play.Text("EndMenu/CurDistanceText"));
        Play.Wait(8);
        // By eight seconds later the missions have been checked, the totals are shown, and the
        // rewards have raised the coin, gold and dash-item sum above 1125.
        Assert.Equal(0, PlayerPrefs.GetInt("CurTask1"));
        Assert.Equal(3, PlayerPrefs.GetInt("CurTask2"));
        Assert.Equal(PlayerPrefs.GetInt("TotalCoin").ToString(), Play.Text("EndMenu/EndTotalCoin"));
        Assert.Equal(PlayerPrefs.GetInt("TotalGoldCoin").ToString(), Play.Text("EndMenu/EndTotalGold"));
        Assert.True(PlayerPrefs.GetInt("TotalCoin") + PlayerPrefs.GetInt("TotalGoldCoin") + PlayerPrefs.GetInt("ItemOpenDashCount") > 1125);


        Play.Tap("EndMenu", "OnPlayAgain");
        Play.Wait(1.5f);
        Assert.Equal("Game", Host.LoadedLevel);
        // Playing again reloads Game and spends a life.
        Assert.Equal(5, PlayerPrefs.GetInt("LifeCurrent"));

        // A shorter run after a longer one leaves the saved bests as they were.
        StartRun(more: set => { set("BestCombo", 40); PlayerPrefs.SetFloat("BestRunDistance", 500); });
        GlobalGameData.fuelCapacityCurrent = 0.01f;
        Play.Wait(2);
        Assert.Equal(500, PlayerPrefs.GetFloat("BestRunDistance"));
        Assert.Equal(40, PlayerPrefs.GetInt("BestCombo"));
    }

    [Fact]
    public void AMissionDoneDuringTheRunShowsItsBanner()
    {
        StartRun();
        GlobalGameData.ThisTimeCoin = 25;
        Play.Wait(3.5f);
        // A coin count of 25 meets the task at AllTasks[1, 2], so its banner shows and
        // CurTaskState2 becomes 1.
        Assert.Equal((string)AllTaskInfo.AllTasks[1, 2], Play.Text("CompleteTaskShow/DescSingle"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurTaskState2"));
    }

    [Fact]
    public void RestartSpendsALifeAndQuitGoesToTheStore()
    {
        StartRun(more: set => set("LifeCurrent", 6));
        // The boost builds up a one-time boost distance, and the phase is set, so the restart can
        // be shown to clear both.
        Input.Touch(true);
        Play.Wait(1);
        Input.Touch(false);
        GlobalGameData.CurGamingState = GamingState.JingChe;
        Play.Tap("GameUI", "OnPause");
        Play.Wait(0.2f);
        Play.Tap("GameUI", "OnRestart");
        Assert.Equal("Game", Host.LoadedLevel);
        // The restart reloads Game and spends one life: 6 becomes 5.
        Assert.Equal(5, PlayerPrefs.GetInt("LifeCurrent"));
        Play.Wait(3);
        Assert.Equal(GamingState.Normal, GlobalGameData.CurGamingState);
        Assert.Equal(0, GlobalGameData.ThisTimeOneTimeBoostRunDistance);
        Play.Tap("GameUI", "OnPause");
        Play.Wait(0.2f);
        Play.Tap("GameUI", "OnQuit");
        Play.Wait(1);
        Assert.Equal("Store", Host.LoadedLevel);
        Assert.True(GlobalGameData.IsGoToStore);
        Play.Wait(2);
        // Quitting loads the Store with IsGoToStore set, and the title stays hidden.
        Assert.False(Example.Stage.Find("TitleAll").activeInHierarchy);
    }

    [Fact]
    public void ARunRestartedPast2000InTheUFOPhaseOpensAtZeroOnThePlainRoad()
    {
        StartRun();
        // A distance of 210 shows as 2100 on the HUD.
        DriveTo(210);
        Play.Wait(0.5f);
        GlobalGameData.CurGamingState = GamingState.FeiDie;
        Play.Tap("GameUI", "OnPause");
        Play.Wait(0.2f);
        Play.Tap("GameUI", "OnRestart");
        Play.Wait(0.5f);
        // The restart shows 0 and leaves no active FeiDie clone behind.
        Assert.Equal("0", Play.Text("UI/Distance"));
        Assert.DoesNotContain(Host.Objects(), g => g.name == "FeiDie(Clone)" && g.activeInHierarchy);

        Play.Wait(2.5f);
        float min = Car.MinSpeedX;
        DriveTo(205);
        Play.Wait(0.5f);
        // The speed step and its tip come again on the new run, and no UFO escape has been
        // counted.
        Assert.True(Car.MinSpeedX > min);
        Assert.True(Alpha("UI/TipSpeedUp") > 0);
        Assert.Equal(0, GlobalGameData.ThisTimeEscapeUFOCount);
    }

    [Fact]
    public void EachPhaseSpawnsItsKindAndMeteorsFallFromTheSecondStage()
    {
        StartRun();
        // Only these two generators are turned back on. Gen_YunShi is given the enemy manager so
        // the test can check that no meteor joins its list.
        Example.Stage.Find("Gen_JingChe").SetActive(true);
        Example.Stage.Find("Gen_YunShi").SetActive(true);
        Play.Get<GeneratePrefabLogic>("Gen_YunShi").CarManager = Play.Get<EnemyManager>("EnemyManager");
        GlobalGameData.CurGamingState = GamingState.JingChe;
        Play.Wait(1);
        // In the JingChe phase the generator adds Car_JingChe to the enemy list.
        Assert.Contains(Play.Get<EnemyManager>("EnemyManager").EnemyCarList, c => c.name == "Car_JingChe(Clone)");

        GlobalGameData.CurGamingState = GamingState.YunShi;
        Play.Wait(1);
        // In the YunShi phase no meteor falls until isMeteorNormal is set.
        Assert.DoesNotContain(Host.Objects(), g => g.name.StartsWith("YunShi") && g.name.EndsWith("(Clone)") && g.activeInHierarchy);
        GlobalGameData.isMeteorNormal = true;
        Play.Wait(2.5f);
        Assert.Contains(Host.Objects(), g => g.name.StartsWith("YunShi") && g.name.EndsWith("(Clone)") && g.activeInHierarchy);
        // A generator with an enemy list adds no meteor, nor the one before it, to the list.
        Play.Wait(5);
        Assert.DoesNotContain(Play.Get<EnemyManager>("EnemyManager").EnemyCarList, c => c.name.StartsWith("YunShi"));
    }
}

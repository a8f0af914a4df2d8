/*
 * Starts runs with each CarType chosen through UsingCar and checks its skill through gestures,
 * touches and UI messages. StartRun always switches off the Gen_ generators and MeteorShower, and
 * Spawn returns the pooled car's CarEnemyControl so tests can read IsDead. HitCars builds combos
 * hit by hit, and HP reads the bar as one minus its texture offset, so 1 means a full bar.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SkillTests
{
    static CarControl Car { get { return GlobalGameData.CurrentCarObject; } }

    static CarControl StartRun(CarType car, Action<Action<string, int>> more = null)
    {
        Play.Start("Game", set => { set("IsGuidePass", 1); set("UsingCar", (int)car); if (more != null) more(set); });
        foreach (GameObject g in Host.Objects().Where(g => g.name.StartsWith("Gen_") || g.name == "MeteorShower")) g.SetActive(false);
        Play.Wait(3);
        return Car;
    }

    static CarEnemyControl Spawn(string key, float ahead, float z = 0)
    {
        return RecycleAllResources.Instance.GetAPrefabResource(key, new Vector3(Car.transform.position.x + ahead, 0, z)).GetComponent<CarEnemyControl>();
    }

    /// <summary>Small cars one after another in the car's lane, each hit before the next comes: a combo as a run makes it.</summary>
    static void HitCars(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Each car is spawned 0.48 ahead in the car's own lane and gets 0.6 seconds to be hit,
            // so the hits land in order. Five hits fill a combo line.
            Spawn("Car_Normal_A", 0.48f, Car.transform.position.z);
            Play.Wait(0.6f);
        }
    }

    /// <summary>
    /// For example, an offset of 0.25 reads as an HP of 0.75.
    /// </summary>
    static float HP { get { return 1 - Play.Get<Renderer>("GameUI/HPObject").material.mainTextureOffset.x; } }

    [Fact]
    public void MuscleJumpsOnASwipeForwardAndCrushesACarOnLanding()
    {
        StartRun(CarType.Muscle);
        FingerGestures.Swipe(FingerGestures.SwipeDirection.Up);
        Play.Wait(0.1f);
        // Swiping up puts the Muscle in the air and counts the jump.
        Assert.True(Car.isFlying);
        Assert.Equal(1, GlobalGameData.ThisTimeJumpTime);
        CarEnemyControl under = Spawn("Car_Normal_A", 1.2f);
        Play.Wait(0.6f);
        Assert.False(Car.isFlying);
        // The car spawned 1.2 ahead is under the landing, so it is crushed, counted, and costs no
        // HP.
        Assert.True(under.IsDead);
        Assert.Equal(1, GlobalGameData.ThisTimeJumpPressCar);
        Assert.Equal(1f, HP);
    }

    [Fact]
    public void FlyFliesWhileItHasMPAndLandsWhenItRunsOut()
    {
        StartRun(CarType.Fly);
        FingerGestures.Swipe(FingerGestures.SwipeDirection.Up);
        Play.Wait(1);
        // Flying holds the car at FlyHeight and draws on MP.
        Assert.Equal(Car.FlyHeight, Car.transform.position.y, 3);
        Renderer mp = Play.Get<Renderer>("GameUI/MPObject");
        Assert.True(mp.material.mainTextureOffset.x > 0);
        Play.Wait(4);
        Assert.False(Car.isFlying);
        // After four more seconds the MP bar's offset reaches 1, the car has landed, and a further
        // swipe no longer lifts it.
        Assert.Equal(1f, mp.material.mainTextureOffset.x, 3);
        FingerGestures.Swipe(FingerGestures.SwipeDirection.Up);
        Play.Wait(0.1f);
        Assert.False(Car.isFlying);
    }

    [Fact]
    public void PiLiRidesOnTwoWheelsWhileBoosting()
    {
        StartRun(CarType.PiLi);
        BoxCollider box = Car.GetComponent<BoxCollider>();
        float width = box.size.z;
        Input.Touch(true);
        Play.Wait(0.2f);
        // While boosting, the collider's z size halves and the car tilts 30 degrees about x. Both
        // are restored after release.
        Assert.Equal(width / 2, box.size.z, 3);
        Assert.Equal(30, Car.transform.localEulerAngles.x, 1);
        Input.Touch(false);
        Play.Wait(0.1f);
        Assert.Equal(width, box.size.z, 3);
    }

    [Fact]
    public void EndRamsSmallCarsAndTankCrushesAnythingOnTheGround()
    {
        StartRun(CarType.End);
        CarEnemyControl small = Spawn("Car_Normal_B", 1);
        Play.Wait(1);
        // End rams a small car dead, which counts as a hit.
        Assert.True(small.IsDead);
        Assert.Equal(1, GlobalGameData.ThisTimeHitCarCount);

        StartRun(CarType.Tank);
        CarEnemyControl bus = Spawn("Car_Bus", 1);
        Play.Wait(1.5f);
        // Tank crushes even a Car_Bus without losing HP.
        Assert.True(bus.IsDead);
        Assert.Equal(1f, HP);
    }

    [Fact]
    public void TankShellsDestroyWhatTheyHit()
    {
        StartRun(CarType.Tank);
        CarEnemyControl target = Spawn("Car_Normal_C", 4.8f);
        // A touch fires a shell that kills the car 4.8 ahead, counted in ThisTimeTankBulletKill.
        Input.Touch(true);
        Play.Wait(0.1f);
        Input.Touch(false);
        Play.Wait(1);
        Assert.True(target.IsDead);
        Assert.Equal(1, GlobalGameData.ThisTimeTankBulletKill);
    }

    [Fact]
    public void LastFiresLightBladesForMP()
    {
        StartRun(CarType.Last);
        Assert.True(Example.Stage.Find("LastCarSkillBtns").activeInHierarchy);
        CarEnemyControl left = Spawn("Car_Normal_D", 4, 0.15f);
        // OnSkillLeft is sent to the car object. It kills the car in lane z 0.15 and spends MP.
        Play.Tap("Player_Last", "OnSkillLeft");
        Play.Wait(0.5f);
        Assert.True(left.IsDead);
        Assert.Equal(1, GlobalGameData.ThisTimeHitCarCount);
        Assert.True(Play.Get<Renderer>("GameUI/MPObject").material.mainTextureOffset.x > 0);
    }

    [Fact]
    public void LBJNDashesAsLongAsItsFullComboLineLastsAtAnySkillStar()
    {
        foreach (int star in new[] { 1, 5 })
        {
            StartRun(CarType.LBJN, set => set("LBJN_Upgrade1", star));
            Assert.True(GlobalGameData.HaveComboLine);
            // Four hits do not fill the line. The fifth starts the dash.
            HitCars(4);
            Assert.False(GlobalGameData.isCarDashing);
            HitCars(1);
            ComboLineControl line = Play.Get<ComboLineControl>("ComboLine");
            // The loop polls every 0.05 seconds for at most 200 steps, ten seconds, while the line
            // is full, and the dash must last through every step and end with the line.
            for (int i = 0; i < 200 && line.IsFullState; i++)
            {
                Assert.True(GlobalGameData.isCarDashing);
                Play.Wait(0.05f);
            }
            Assert.False(line.IsFullState);
            Assert.False(GlobalGameData.isCarDashing);
        }
    }

    [Fact]
    public void BatTurnsPhantomWhenItsComboLineIsFullLongerWithAHigherSkillStar()
    {
        foreach (int star in new[] { 1, 3 })
        {
            StartRun(CarType.Bat, set => { set("Bat_Upgrade1", star); set("Bat_Upgrade2", 1); });
            Assert.True(GlobalGameData.HaveComboLine);
            // Five hits complete round 1, and the bus that follows does no harm and is not
            // counted.
            HitCars(5);
            Assert.Equal(1, Play.Get<ComboLineControl>("ComboLine").round);
            Spawn("Car_Bus", 1, Car.transform.position.z);
            Play.Wait(0.5f);
            Assert.Equal(1f, HP);
            Assert.Equal(5, GlobalGameData.ThisTimeHitCarCount);
            Play.Wait(3);
            Spawn("Car_Bus", 1, Car.transform.position.z);
            Play.Wait(0.5f);
            // Three seconds later only the star 3 Bat is still phantom, so only it takes the
            // second bus without losing HP.
            Assert.Equal(star == 3, HP == 1f);
        }
    }

    [Fact]
    public void APhantomBatAtTheFuelMarkStillRefuelsFromTheGasCar()
    {
        StartRun(CarType.Bat, set => { set("Bat_Upgrade1", 1); set("Bat_Upgrade2", 1); });
        HitCars(5);
        GlobalGameData.fuelCapacityCurrent = 10;
        // The fuel mark is moved to the current distance while the Bat is phantom, and it still
        // refuels to within 5 of the maximum.
        GlobalGameData.addFuelDistanceNext = GlobalGameData.distanceCurrent;
        Play.Wait(1);
        Assert.InRange(GlobalGameData.fuelCapacityCurrent, GlobalGameData.fuelCapacityMax - 5, GlobalGameData.fuelCapacityMax);
    }

    [Fact]
    public void Car7EarnsMoreCoinsPerHit()
    {
        StartRun(CarType.Car7, set => set("Car7_Upgrade1", 3));
        HitCars(1);
        Play.Wait(2);
        // At upgrade 3 one hit pays its usual 1 to 2 coins plus 3.
        Assert.InRange(GlobalGameData.ThisTimeCoin, 1 + 3, 2 + 3);
    }

    [Fact]
    public void DyingInTheAirIsRecorded()
    {
        StartRun(CarType.Muscle);
        FingerGestures.Swipe(FingerGestures.SwipeDirection.Up);
        Play.Wait(0.1f);
        GlobalGameData.fuelCapacityCurrent = 0.01f;
        Play.Wait(0.1f);
        Assert.True(Car.IsDead);
        // Running dry while in the air is recorded in FlyDead.
        Assert.True(GlobalGameData.FlyDead);
    }

    [Fact]
    public void ItemCarsDropTheirItemsToTheCar()
    {
        StartRun(CarType.Fly, set => set("MagnetUpgradeLevel", 3));
        UnityEngine.Object.Instantiate(Example.Scenes.pool["ItemCar_Magnet"], Car.transform.position + new Vector3(1.5f, 0, 0), Quaternion.identity);
        Play.Wait(1.5f);
        // Magnet level 3 reads its time from MagnetLastTime[2]. After 1.5 seconds at most 2 of it
        // may have passed.
        Assert.True(Car.HaveCoinCollectionTime > GlobalGameData.MagnetLastTime[2] - 2);

        FingerGestures.Swipe(FingerGestures.SwipeDirection.Up);
        // Five seconds of flight empty the MP bar before the gas cars come.
        Play.Wait(5);
        GlobalGameData.fuelCapacityCurrent = 10;
        UnityEngine.Object.Instantiate(Example.Scenes.pool["GasCarBlue"], Car.transform.position + new Vector3(1.5f, 0, 0), Quaternion.identity);
        UnityEngine.Object.Instantiate(Example.Scenes.pool["GasCarYellow"], Car.transform.position + new Vector3(3.5f, 0, 0), Quaternion.identity);
        Play.Wait(2);
        // The two gas cars refill the MP bar to an offset of 0 and the fuel to within 5 of the
        // maximum.
        Assert.Equal(0f, Play.Get<Renderer>("GameUI/MPObject").material.mainTextureOffset.x, 3);
        Assert.InRange(GlobalGameData.fuelCapacityCurrent, GlobalGameData.fuelCapacityMax - 5, GlobalGameData.fuelCapacityMax);
    }

    [Fact]
    public void TheUFOCatchesTheCarOrIsLeftBehind()
    {
        StartRun(CarType.Car7);
        // The UFO is placed 2 behind the car and registered as CurFeiDie.
        GameObject ufo = GlobalGameData.CurFeiDie = RecycleAllResources.Instance.GetAPrefabResource("FeiDie", Car.transform.position - new Vector3(2, 0, 0));
        float escapeShown = 0;
        for (int i = 0; i < 60; i++)
        {
            Play.Wait(0.1f);
            // The alpha of the escape tip is tracked over six seconds to show it never appeared.
            escapeShown = Mathf.Max(escapeShown, Play.Get<Renderer>("UI/EscapeUFO").material.color.a);
        }
        Assert.True(Car.IsDead);
        Assert.Equal(0, GlobalGameData.ThisTimeEscapeUFOCount);
        Assert.Equal(0f, escapeShown);
        // Once it has caught the car, the UFO object is back in the recycle pool exactly once.
        Assert.Equal(1, RecycleAllResources.Instance.RecycleResouces_Dic["FeiDie"].Count(g => g == ufo));

        StartRun(CarType.Car7);
        RecycleAllResources.Instance.GetAPrefabResource("FeiDie", Car.transform.position - new Vector3(2, 0, 0));
        Play.Wait(0.5f);
        // In the second run the car jumps 12 ahead after half a second, which counts as an escape
        // and the car survives.
        Car.transform.position += new Vector3(12, 0, 0);
        Play.Wait(0.1f);
        Assert.Equal(1, GlobalGameData.ThisTimeEscapeUFOCount);
        Assert.False(Car.IsDead);
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

public class GuideTests
{
    static CarControl Car { get { return GlobalGameData.CurrentCarObject; } }

    /// <summary>
    /// The car is placed at the car's own z, in its lane, so it is met head on.
    /// </summary>
    static void Spawn(string key, float ahead)
    {
        RecycleAllResources.Instance.GetAPrefabResource(key, new Vector3(Car.transform.position.x + ahead, 0, Car.transform.position.z));
    }

    [Fact]
    public void TheTutorialGoesThroughItsThreeCarsToItsRewardAndTheStore()
    {
        Play.Start("Store");
        Play.Wait(1);
        Play.Tap("Title", "OnTitleStore");
        Play.Wait(4);
        Assert.Equal(CarType.Car7, GlobalGameData.CurrentCarType);
        // Up to five cars, and it stops once the step moves on, so a car that misses the nose does
        // not fail the test by itself.
        for (int i = 0; i < 5 && GlobalGameData.GuideCarStep == 0; i++)
        {
            Spawn("Car_Normal_A", 1);
            Play.Wait(1);
        }
        Assert.Equal(1, GlobalGameData.GuideCarStep);
        Play.Wait(6);
        Assert.Equal(CarType.Fly, GlobalGameData.CurrentCarType);
        Assert.Equal(GamingState.Guide_FlyPress, GlobalGameData.CurGamingState);

        // The flight begins before the two cars appear at 1.5 and 2.5 ahead, and the 1.5 s wait
        // covers both of them.
        FingerGestures.Swipe(FingerGestures.SwipeDirection.Up);
        Spawn("Car_Normal_B", 1.5f);
        Spawn("Car_Normal_C", 2.5f);
        Play.Wait(1.5f);
        Assert.Equal(2, GlobalGameData.GuideCarStep);
        Play.Wait(6);
        Assert.Equal(CarType.Tank, GlobalGameData.CurrentCarType);
        Assert.Equal(GamingState.Guide_UFO, GlobalGameData.CurGamingState);
        Assert.NotNull(GlobalGameData.CurFeiDie);

        // Holding the touch for 12 s carries the tank through the UFO phase, which counts as one
        // escape.
        Input.Touch(true);
        Play.Wait(12);
        Input.Touch(false);
        Assert.Equal(1, GlobalGameData.ThisTimeEscapeUFOCount);
        Assert.True(Example.Stage.Find("GuideOverDialog").activeInHierarchy);
        Assert.Equal(1, PlayerPrefs.GetInt("IsGuidePass"));
        Play.Wait(3);
        // The 10000 coin reward is saved a few seconds after the dialog opens, not with it.
        Assert.Equal(10000, PlayerPrefs.GetInt("TotalCoin"));

        Play.Tap("GameUI", "OnGuideStore");
        Play.Wait(3);
        Assert.Equal("Store", Host.LoadedLevel);
        Assert.False(GlobalGameData.IsInGuide);
        Assert.False(Example.Stage.Find("TitleAll").activeInHierarchy);
    }

    [Fact]
    public void TheFlyStepGivesItsMPBackOnLandingSoAMissedFlightCanBeTriedAgain()
    {
        Play.Start("Game", set => { GlobalGameData.IsInGuide = true; GlobalGameData.GuideCarStep = 1; });
        // The generators are off so nothing on the road ends the first flight early, and the car
        // lands on empty road.
        foreach (GameObject g in Host.Objects().Where(g => g.name.StartsWith("Gen_"))) g.SetActive(false);
        Play.Wait(3);
        FingerGestures.Swipe(FingerGestures.SwipeDirection.Up);
        Play.Wait(5);
        Assert.False(Car.isFlying);

        // A second swipe after landing flies again, which is only possible if the first flight's
        // MP came back.
        FingerGestures.Swipe(FingerGestures.SwipeDirection.Up);
        Spawn("Car_Normal_B", 1.5f);
        Spawn("Car_Normal_C", 2.5f);
        Play.Wait(1.5f);
        Assert.Equal(2, GlobalGameData.GuideCarStep);
    }

    [Fact]
    public void DyingInTheTutorialEndsItWithTheDialog()
    {
        Play.Start("Store", set => set("IsGuidePass", 1));
        Play.Wait(1);
        Play.Tap("Title", "OnTitleGuide");
        Play.Wait(4);
        Assert.True(GlobalGameData.IsInGuide);
        for (int i = 0; i < 3 && !Car.IsDead; i++)
        {
            Spawn("Car_Bus", 0.6f);
            Play.Wait(1);
        }
        Assert.True(Car.IsDead);
        // A death in the tutorial shows no end menu; the guide dialog opens 3 s later and no coins
        // are saved.
        Assert.False(Example.Stage.Find("EndMenu").activeInHierarchy);
        Play.Wait(3);
        Assert.True(Example.Stage.Find("GuideOverDialog").activeInHierarchy);
        Assert.False(PlayerPrefs.HasKey("TotalCoin"));
        Play.Tap("GameUI", "OnGuideRealGo");
        Play.Wait(1);
        Assert.Equal("Game", Host.LoadedLevel);
        Assert.False(GlobalGameData.IsInGuide);
    }
}

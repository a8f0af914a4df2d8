/// <summary>
/// The player cars, in the order of AllPlayerCars and of the AllSkillInfo rows.
/// </summary>
public enum CarType
{
    Car7,
    PiLi,
    Muscle,
    Fly,
    End,
    LBJN,
    Bat,
    Tank,
    Last,
}

/// <summary>
/// Reward boxes; each value is also the box's animation index.
/// </summary>
public enum BoxType
{
    BoxWood,
    BoxTong,
    BoxSilver,
    BoxGold,
}

/// <summary>
/// Road phases: Normal, the seven hazard phases RefreshDistance picks as 1..7, then the tutorial steps.
/// </summary>
public enum GamingState
{
    Normal = 0,
    LuZhang,
    JingChe,
    JingCheSmart,
    YunShi,
    Tank,
    FeiDie,
    ShiXiChe,
    Guide_FlyPress,
    Guide_UFO,
}

public enum GameState
{
    Gaming,
}

/// <summary>
/// Kinds of enemy cars; BigCar is the buses and lorries the sound branches treat as "else".
/// </summary>
public enum EnemyCarType
{
    Normal,
    JingChe,
    ItemCar,
    YunChaoChe,
    DaKaChe,
    Tank,
    BigCar,
}

/// <summary>
/// Items that fly to the car and are granted by CarControl.OnGetItem.
/// </summary>
public enum eItemType
{
    None,
    Magnet,
    Fuel,
    MP,
}

/// <summary>
/// Rows of AllSkillInfo.AllSkills.
/// </summary>
public enum SkillNeedType
{
    SuoYouXingChe_生命值 = 4,
}

public enum eTaskType
{
    OneGameRun,
    OneGameCoin,
    AllGameHitCar,
    OneGameHitCar,
    NoHitRun,
    AllGameRun,
    ComboHit,
    OneGameBoostRun,
    DestroyDaKaChe,
    AllGameHitJingChe,
    EscapeFromUFO,
    AllGameHitByYunShi,
    UseItemFuHuo,
    AllGameBoostRun,
    OneGameHitJingChe,
    AllGameHitLuZhang,
    OneGameHitYunChaoChe,
    UseCar,
    OneGameJumpTime,
    OneGamePressCar,
    DestroyTank,
    OneGameJumpCar,
    OwnCoin,
    UpgradeCarFull,
}

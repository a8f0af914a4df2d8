using UnityEngine;

/// <summary>
/// The player's car. It drives forward between MinSpeedX and MaxSpeedX, boosts while the screen is held, steers by tilt
/// or the arrow keys, hits traffic for coins and combos, burns fuel with distance and ends the run when HP or fuel runs
/// out. One sits on each player car; CameraSmoothFollow turns on the chosen one and hands it its upgrades.
/// </summary>
public class CarControl : MonoBehaviour
{
    public Vector3 Speed;
    public float MinSpeedX;
    public float MaxSpeedX;
    public float orignMaxSpeedX;
    public bool IsDead;
    public bool isFlying;
    public bool IsBoosting;
    public bool IsOpening;
    public bool IsHaveMP;
    public float OpenDashDistance;
    public float HaveCoinCollectionTime;
    public int theDashAdd;
    public int theCoinAdd;
    public int theRecoverAdd;

    public float Accelerate = 2.0f;
    public float Decelerate = 1.0f;
    public float SteerSpeed = 1.5f;
    public float MaxZ = 0.4f;
    public float DashSpeedScale = 1.5f;
    public int DamageBigCar = 50;
    public int DamageBoxCar = 30;
    public int DamageYunShi = 50;
    public int DamageLuZhang = 25;
    public float JumpSpeed = 3.0f;
    public float Gravity = 9.8f;
    public float FlyHeight = 0.25f;
    public float FlyMPCost = 40f;
    public float LaserMPCost = 50f;
    public float SkillMPCost = 40f;
    public float ShellCD = 0.5f;
    public Vector3 ShellForce = new Vector3(600, 150, 0);
    public int GuideHitCount = 5;

    public GameObject[] LuZhangDown;
    public GameObject GasCar;
    public GameObject EndMenu;
    public UIControl TheUIControl;
    public SpeedParticleControl SpeedParticle;
    public GameObject WakeFlowEffect;
    public GameObject DashEffect;
    public GameObject DeadEffect;
    public GameObject TankBullet;
    public GameObject Laser;

    private int HP;
    private int HPMax;
    private float MP;
    private float MPMax;
    private int combo;
    private float dashTime;
    private float boostStartX;
    private float openDashEndX;
    private int pressLargeCar;
    private float speedY;
    private bool isUsingMP;
    private float phantomTime;
    private float shellCD;
    private Vector3 colliderSize;
    private float dropCoinNext;
    private int coinSaved;
    private int goldSaved;

    /// <summary>
    /// The run's state is reset when the Game scene starts, as the camera picks this car, before the opening's first frame.
    /// </summary>
    void Awake()
    {
        GlobalGameData.ResetValue();
        GlobalGameData.currentDistanceIndex = 1;
        GlobalGameData.addFuelDistanceNext = GlobalGameData.addFuelDistanceFirst;
        GlobalGameData.addFuelDistanceLast = 0;
        GlobalGameData.isMeteorNormal = false;
        GlobalGameData.isCarDashing = false;
        GlobalGameData.IsWakeFlowDashing = false;
        GlobalGameData.TotalSmallTime = 0;
        GlobalGameData.TotalSmallSpeed = 0;
        // The saved bests, which this run's record is compared with at its end.
        GlobalGameData.BestRunDistance = PlayerPrefs.GetFloat("BestRunDistance", 0);
        GlobalGameData.BestCombo = PlayerPrefs.GetInt("BestCombo", 0);
        GlobalGameData.BestHitCarCount = PlayerPrefs.GetInt("BestHitCarCount", 0);
        dropCoinNext = GlobalGameData.dropCoinDistanceBase;

        SetSpeedRange();
        colliderSize = (GetComponent<Collider>() as BoxCollider).size;
        // A run starts on the plain road.
        GlobalGameData.CurGamingState = GamingState.Normal;
    }

    void Start()
    {
        // The tutorial's steps start their own when the car appears after the opening.
        if (GlobalGameData.IsInGuide)
        {
            GlobalGameData.CurGamingState = GlobalGameData.GuideCarStep == 1 ? GamingState.Guide_FlyPress
                : GlobalGameData.GuideCarStep == 2 ? GamingState.Guide_UFO : GamingState.Normal;
        }
        if (WakeFlowEffect != null)
        {
            WakeFlowEffect.SetActiveRecursively(false);
        }
        if (DashEffect != null)
        {
            DashEffect.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// The car's own range from GlobalGameData, its top speed raised by the speed it has bought in the store.
    /// </summary>
    void SetSpeedRange()
    {
        int car = (int)GlobalGameData.CurrentCarType;
        MinSpeedX = new[] { GlobalGameData.MinSpeedXCar7, GlobalGameData.MinSpeedXPiLi, GlobalGameData.MinSpeedXMuscle, GlobalGameData.MinSpeedXFly,
            GlobalGameData.MinSpeedXEnd, GlobalGameData.MinSpeedXLBJN, GlobalGameData.MinSpeedXBat, GlobalGameData.MinSpeedXTank, GlobalGameData.MinSpeedXLast }[car];
        MaxSpeedX = new[] { GlobalGameData.MaxSpeedXCar7, GlobalGameData.MaxSpeedXPiLi, GlobalGameData.MaxSpeedXMuscle, GlobalGameData.MaxSpeedXFly,
            GlobalGameData.MaxSpeedXEnd, GlobalGameData.MaxSpeedXLBJN, GlobalGameData.MaxSpeedXBat, GlobalGameData.MaxSpeedXTank, GlobalGameData.MaxSpeedXLast }[car];
        float bought = new[] { GlobalGameData.addSpeedCar7, GlobalGameData.addSpeedPiLi, GlobalGameData.addSpeedMuscle, GlobalGameData.addSpeedFly,
            GlobalGameData.addSpeedEnd, GlobalGameData.addSpeedLBJN, GlobalGameData.addSpeedBat, GlobalGameData.addSpeedTank, GlobalGameData.addSpeedLast }[car];
        MaxSpeedX += bought * GlobalGameData.addSpeedRatio;
        orignMaxSpeedX = MaxSpeedX;
    }

    /// <summary>
    /// One of the four equal steps of the car's speed range (GlobalGameData.addSpeedRatio_*) from the starting speed
    /// towards the top speed, every 200 units of the run.
    /// </summary>
    public void SetMinSpeed()
    {
        float step = new[] { GlobalGameData.addSpeedRatio_Car7, GlobalGameData.addSpeedRatio_PiLi, GlobalGameData.addSpeedRatio_Muscle, GlobalGameData.addSpeedRatio_Fly,
            GlobalGameData.addSpeedRatio_End, GlobalGameData.addSpeedRatio_LBJN, GlobalGameData.addSpeedRatio_Bat, GlobalGameData.addSpeedRatio_Tank,
            GlobalGameData.addSpeedRatio_Last }[(int)GlobalGameData.CurrentCarType];
        MinSpeedX = Mathf.Min(MinSpeedX + step, orignMaxSpeedX);
    }

    public void SetHP(int hp, float fuelCapacity)
    {
        HP = HPMax = hp;
        GlobalGameData.fuelCapacityMax = GlobalGameData.fuelCapacityCurrent = fuelCapacity;
    }

    public void SetMP(int mp)
    {
        MP = MPMax = mp;
        IsHaveMP = GlobalGameData.CurrentCarType == CarType.Fly || GlobalGameData.CurrentCarType == CarType.Last;
    }

    public void SetDashAdd(int add) { theDashAdd = add; }
    public void SetCoinAdd(int add) { theCoinAdd = add; }
    public void SetRecoverAdd(int add) { theRecoverAdd = add; }
    public void SetPressLargeCar(int level) { pressLargeCar = level; }

    void OnEnable()
    {
        FingerGestures.OnFingerSwipe += OnSwipe;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerSwipe -= OnSwipe;
    }

    /// <summary>
    /// A swipe forward: Muscle jumps, Fly takes off while it has MP.
    /// </summary>
    void OnSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        if (IsDead || isFlying || direction != FingerGestures.SwipeDirection.Up || Time.timeScale == 0)
        {
            return;
        }
        if (GlobalGameData.CurrentCarType == CarType.Muscle)
        {
            isFlying = true;
            speedY = JumpSpeed;
            GlobalGameData.ThisTimeJumpTime++;
        }
        else if (GlobalGameData.CurrentCarType == CarType.Fly && MP > 0)
        {
            isFlying = true;
            isUsingMP = true;
            speedY = JumpSpeed;
            GlobalGameData.ThisTimeJumpTime++;
        }
    }

    /// <summary>
    /// Last's two skill buttons: a light blade from the left or the right side of the car, paid in MP.
    /// </summary>
    public void OnSkillLeft() { FireLaser(0.15f); }
    public void OnSkillRight() { FireLaser(-0.15f); }

    void FireLaser(float side)
    {
        if (IsDead || MP < LaserMPCost || Time.timeScale == 0)
        {
            return;
        }
        MP -= LaserMPCost;
        Instantiate(Laser, transform.position + new Vector3(0.4f, 0.1f, side), Quaternion.identity);
    }

    void Update()
    {
        if (IsDead)
        {
            return;
        }
        float dt = Time.deltaTime;

        bool holding = Input.GetMouseButton(0);
        if (holding && !IsBoosting)
        {
            boostStartX = transform.position.x;
        }
        else if (!holding && IsBoosting)
        {
            GlobalGameData.RefreshOneTimeBoost(transform.position.x - boostStartX);
        }
        IsBoosting = holding;

        if (GlobalGameData.isCarDashing)
        {
            Speed.x = orignMaxSpeedX * DashSpeedScale;
        }
        else if (IsBoosting)
        {
            Speed.x = Mathf.Min(Speed.x + Accelerate * dt, MaxSpeedX);
        }
        else if (Speed.x < MinSpeedX)
        {
            Speed.x = Mathf.Min(Speed.x + Accelerate * dt, MinSpeedX);
        }
        else
        {
            Speed.x = Mathf.Max(Speed.x - Decelerate * dt, MinSpeedX);
        }

        float steer = -Input.acceleration.x / GlobalGameData.Sensitivity;
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            steer = 1;
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            steer = -1;
        }
        Speed.z = Mathf.Max(-1, Mathf.Min(1, steer)) * SteerSpeed;

        Vector3 pos = transform.position + Speed * dt;
        pos.z = Mathf.Max(-MaxZ, Mathf.Min(MaxZ, pos.z));
        pos.y = UpdateFlying(pos.y, dt);
        transform.position = pos;
        bool onTwoWheels = GlobalGameData.CurrentCarType == CarType.PiLi && IsBoosting;
        transform.localEulerAngles = new Vector3(onTwoWheels ? 30 : 0, -10f * Speed.z, 0);
        (GetComponent<Collider>() as BoxCollider).size = onTwoWheels ? new Vector3(colliderSize.x, colliderSize.y, colliderSize.z * 0.5f) : colliderSize;

        if (GlobalGameData.CurrentCarType == CarType.Tank)
        {
            shellCD -= dt;
            if (Input.GetMouseButtonDown(0) && shellCD <= 0)
            {
                shellCD = ShellCD;
                GameObject shell = (GameObject)Instantiate(TankBullet, transform.position + new Vector3(0.4f, 0.3f, 0), Quaternion.identity);
                shell.GetComponent<TankBulletControl>().SetForce(ShellForce);
            }
        }
        if (phantomTime > 0)
        {
            phantomTime -= dt;
        }
        if (GlobalGameData.IsInGuide && GlobalGameData.GuideCarStep == 0 && GlobalGameData.ThisTimeHitCarCount >= GuideHitCount
            && GlobalGameData.CurGamingState == GamingState.Normal && !IsInvoking("LaterReloadScene"))
        {
            EndGuide();
            GlobalGameData.GuideCarStep = 1;
            ReloadScene(3.0f);
        }

        UpdateDash(dt);
        UpdateWakeFlow(dt);
        if (HaveCoinCollectionTime > 0)
        {
            HaveCoinCollectionTime -= dt;
        }
        UpdateFuel();
        DropRoadCoins();

        if (SpeedParticle != null)
        {
            SpeedParticle.SetSpeed(Mathf.Max(0, (Speed.x - MinSpeedX) / Mathf.Max(0.01f, MaxSpeedX - MinSpeedX)));
        }
        ShowBars();
    }

    /// <summary>
    /// A jump rises and falls; a flight climbs to FlyHeight, low over the traffic, and stays while MP lasts.
    /// </summary>
    float UpdateFlying(float y, float dt)
    {
        if (!isFlying)
        {
            return 0;
        }
        if (isUsingMP)
        {
            MP -= FlyMPCost * dt;
            if (MP <= 0)
            {
                MP = 0;
                isUsingMP = false;
            }
            else if (y >= FlyHeight)
            {
                speedY = 0;
                return FlyHeight;
            }
        }
        speedY -= isUsingMP ? 0 : Gravity * dt;
        y += speedY * dt;
        if (y <= 0)
        {
            isFlying = false;
            speedY = 0;
            // The tutorial's Fly step may be tried again however often: the car gets its MP back when it lands.
            if (GlobalGameData.IsInGuide && GlobalGameData.GuideCarStep == 1)
            {
                MP = MPMax;
            }
            return 0;
        }
        return y;
    }

    void UpdateDash(float dt)
    {
        if (OpenDashDistance > 0 && transform.position.x >= openDashEndX)
        {
            OpenDashDistance = 0;
            IsOpening = false;
            EndDash();
        }
        if (dashTime > 0)
        {
            dashTime -= dt;
            if (dashTime <= 0)
            {
                EndDash();
            }
        }
    }

    /// <summary>
    /// Slipstream: each grant lasts its time; when the time runs out the extra top speed goes.
    /// </summary>
    void UpdateWakeFlow(float dt)
    {
        if (GlobalGameData.TotalSmallTime <= 0)
        {
            return;
        }
        GlobalGameData.TotalSmallTime -= dt;
        if (GlobalGameData.TotalSmallTime <= 0)
        {
            GlobalGameData.TotalSmallTime = 0;
            GlobalGameData.TotalSmallSpeed = 0;
            MaxSpeedX = orignMaxSpeedX;
            StopWakeFlowEffect();
        }
    }

    /// <summary>
    /// Fuel burns with the displayed distance. A gas car comes at each addFuelDistance mark, and each mark starts the
    /// next stage of the road.
    /// </summary>
    void UpdateFuel()
    {
        if (GlobalGameData.IsInGuide)
        {
            return;
        }
        GlobalGameData.fuelCapacityCurrent -= GlobalGameData.DeltaDistance * 10 * GlobalGameData.fuelCapacityReduceRatio;
        if (GlobalGameData.distanceCurrent >= GlobalGameData.addFuelDistanceNext)
        {
            GlobalGameData.addFuelDistanceLast = GlobalGameData.addFuelDistanceNext;
            GlobalGameData.addFuelDistanceNext += GlobalGameData.addFuelDistanceFirst;
            GlobalGameData.currentDistanceIndex++;
            GlobalGameData.isMeteorNormal = true;
            if (GasCar != null)
            {
                // In the car's lane, at the first place from just ahead of its nose where no traffic stands on the gas car's box
                // (0.45 long and 0.22 wide, with 0.1 behind for the frames it stands before it drives off: two rays along its
                // sides), as a car there would wreck it at once. Searched in small steps, it comes as close as the traffic allows,
                // so a car on the fuel left at the mark reaches it, and the item of a dashing car catches up.
                Vector3 back = new Vector3(transform.position.x + colliderSize.x / 2 + 0.01f, 0, transform.position.z);
                while (Physics.Raycast(new Ray(back + new Vector3(0, 0, -0.11f), Vector3.right), 0.55f)
                    || Physics.Raycast(new Ray(back + new Vector3(0, 0, 0.11f), Vector3.right), 0.55f))
                {
                    back.x += 0.1f;
                }
                Instantiate(GasCar, back + new Vector3(0.325f, 0, 0), Quaternion.identity);
            }
        }
        if (GlobalGameData.fuelCapacityCurrent <= 0)
        {
            GlobalGameData.fuelCapacityCurrent = 0;
            Crash();
        }
    }

    /// <summary>
    /// Every dropCoinDistanceBase of the displayed distance, dropCoinNumb silver coins lie on the road ahead in the car's
    /// lane, dropCoinOffset apart: driven over they are taken, and a magnet pulls them in (GoldControl).
    /// </summary>
    void DropRoadCoins()
    {
        if (GlobalGameData.IsInGuide || GlobalGameData.distanceCurrent < dropCoinNext)
        {
            return;
        }
        dropCoinNext += GlobalGameData.dropCoinDistanceBase;
        for (int i = 0; i < GlobalGameData.dropCoinNumb; i++)
        {
            RecycleAllResources.Instance.GetAPrefabResource("CoinSilver", new Vector3(Camera.main.transform.position.x + 8 + i * GlobalGameData.dropCoinOffset, 0, transform.position.z));
        }
    }

    void ShowBars()
    {
        if (GameUIManager.instance == null)
        {
            return;
        }
        GameUIManager.instance.HPObject.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(1.0f - (float)HP / Mathf.Max(1, HPMax), 0);
        GameUIManager.instance.MPObject.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(1.0f - MP / Mathf.Max(1, MPMax), 0);
        if (TheUIControl != null)
        {
            TheUIControl.testFuelCapacity.Text = ((int)GlobalGameData.fuelCapacityCurrent).ToString();
            TheUIControl.signAddFuel.SetActiveRecursively(GlobalGameData.fuelCapacityCurrent < GlobalGameData.fuelCapacityMax * GlobalGameData.fuelCapacityAlert);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (IsDead)
        {
            return;
        }
        ContactPoint contact = collision.contacts[0];
        GameObject other = contact.otherCollider.gameObject;
        bool isDashing = GlobalGameData.isCarDashing || IsOpening;
        bool isTank = GlobalGameData.CurrentCarType == CarType.Tank;
        if (phantomTime > 0)
        {
            // A phantom passes through all but an item: the one an item car carries, or one lying on the road.
            CarEnemyControl carrier = other.GetComponent<CarEnemyControl>();
            if (carrier != null && carrier.TheEnemyCarType == EnemyCarType.ItemCar && carrier.TheItem != null && carrier.TheItem.transform.parent != null)
            {
                carrier.TheItem.transform.parent = null;
                carrier.TheItem.GetComponent<MoveTo>().SetTarget(transform);
            }
            if (other.GetComponent<MoveTo>() == null)
            {
                return;
            }
        }

        if (other.tag == "Car" || other.tag == "BigCar" || other.tag == "BoxCar")
        {
            CarEnemyControl enemy = other.GetComponent<CarEnemyControl>();
            if (enemy == null || enemy.IsDead)
            {
                return;
            }
            GlobalGameData.IsInNoHitState = false;
            InitHitEffect(contact.point);
            if (isFlying && (other.tag == "Car" || pressLargeCar > 0))
            {
                CheckCombo(true);
                AddCoin(Random.Range(enemy.CurCoinCountMin, enemy.CurCoinCountMax) + theCoinAdd, other.transform.position, false, true);
                enemy.OnUpPress();
            }
            else if (isDashing || isTank || (other.tag == "Car" && GlobalGameData.CurrentCarType == CarType.End))
            {
                CheckCombo(true);
                enemy.DirectDestroy(true, true);
            }
            else if (other.tag == "Car")
            {
                // A knocked car that the car touches again is still the same hit: its coins are paid once.
                if (enemy.IsCoinBeCollected)
                {
                    return;
                }
                enemy.IsCoinBeCollected = true;
                CheckCombo(true);
                AddCoin(Random.Range(enemy.CurCoinCountMin, enemy.CurCoinCountMax) + theCoinAdd, other.transform.position, false, true);
                enemy.OnHit(transform.position, 1.0f, true);
            }
            else if (other.tag == "BoxCar")
            {
                CheckCombo(true);
                enemy.CheckBoxCarReduceHP(DamageBoxCar, true);
                Hurt(DamageBoxCar);
            }
            else
            {
                Hurt(DamageBigCar);
            }
        }
        else if (other.tag == "YunShi" || other.tag == "YunShiBlue")
        {
            if (isDashing)
            {
                return;
            }
            GlobalGameData.IsInNoHitState = false;
            GlobalGameData.ThisTimeHitByYunShiCount++;
            contact.otherCollider.enabled = false;
            Hurt(DamageYunShi);
        }
        else if (other.GetComponent<MoveTo>() != null)
        {
            // An item knocked off its car onto the road: driving into it collects it, as a hit on its car does.
            other.GetComponent<MoveTo>().SetTarget(transform);
        }
        else if (other.tag == "LuZhang")
        {
            GlobalGameData.IsInNoHitState = false;
            GlobalGameData.ThisTimeHitLuZhangCount++;
            InitHitEffect(contact.point);
            PlayLuZhangDown(other.transform.position);
            Destroy(other);
            if (!isDashing && !isTank)
            {
                Hurt(DamageLuZhang);
            }
        }
    }

    void Hurt(int damage)
    {
        HP -= damage;
        Speed.x = Mathf.Max(Speed.x * 0.5f, 1);
        CheckCombo(false);
        if (Camera.main != null && Camera.main.transform.parent != null)
        {
            CameraSmoothFollow follow = Camera.main.transform.parent.GetComponent<CameraSmoothFollow>();
            if (follow != null)
            {
                follow.Shake();
            }
        }
        if (HP <= 0)
        {
            HP = 0;
            Crash();
        }
    }

    public void CheckCombo(bool hit)
    {
        if (hit)
        {
            combo++;
            GlobalGameData.RefreshCombo(combo);
            GameUIManager.instance.SetCombo(combo);
        }
        else if (combo > 0)
        {
            combo = 0;
            GameUIManager.instance.SetCombo(0);
        }
    }

    /// <summary>
    /// Coins from the pool fly up and then home in on the car, where GoldControl counts them. Coins that do not fly are
    /// left on the road for the car to pick up.
    /// </summary>
    public void AddCoin(int count, Vector3 pos, bool isChainHit, bool isFlyToCar)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject coin = RecycleAllResources.Instance.GetAPrefabResource(isFlyToCar ? "CoinGold" : "CoinSilver", pos + new Vector3(0, 0.1f, 0));
            if (coin == null)
            {
                return;
            }
            if (isFlyToCar)
            {
                GoldControl gold = coin.GetComponent<GoldControl>();
                gold.Target = transform;
                gold.ResetCoin();
            }
        }
    }

    public void PlayLuZhangDown(Vector3 pos)
    {
        Instantiate(LuZhangDown[Random.Range(0, LuZhangDown.Length)], pos, Quaternion.identity);
    }

    public void InitHitEffect(Vector3 pos)
    {
        RecycleAllResources.Instance.GetAPrefabResource("HitEffect", pos);
    }

    public void OnGetItem(eItemType item)
    {
        switch (item)
        {
            case eItemType.Magnet:
                HaveCoinCollectionTime = GlobalGameData.MagnetLastTime[Mathf.Min(PlayerPrefs.GetInt("MagnetUpgradeLevel", 1), GlobalGameData.MagnetLastTime.Length) - 1];
                break;
            case eItemType.Fuel:
                GlobalGameData.fuelCapacityCurrent = GlobalGameData.fuelCapacityMax;
                break;
            case eItemType.MP:
                MP = MPMax;
                break;
        }
        AudioManager.Instance.PlaySound("BuyItem");
    }

    /// <summary>
    /// A short dash: top speed and more for a while, cars in the way destroyed.
    /// </summary>
    public void Dash()
    {
        dashTime = Mathf.Max(GlobalGameData.TotalSmallTime, GlobalGameData.AddSmallTime_Car);
        StartDash();
    }

    void StartDash()
    {
        GlobalGameData.isCarDashing = true;
        if (DashEffect != null)
        {
            DashEffect.SetActiveRecursively(true);
        }
    }

    void EndDash()
    {
        if (dashTime > 0 || OpenDashDistance > 0)
        {
            return;
        }
        GlobalGameData.isCarDashing = false;
        if (DashEffect != null)
        {
            DashEffect.SetActiveRecursively(false);
        }
    }

    public void SetWakeFlowAceEffect()
    {
        GlobalGameData.IsWakeFlowDashing = true;
        if (WakeFlowEffect != null)
        {
            WakeFlowEffect.SetActiveRecursively(true);
        }
    }

    public void StopWakeFlowEffect()
    {
        GlobalGameData.IsWakeFlowDashing = false;
        if (WakeFlowEffect != null)
        {
            WakeFlowEffect.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// The dash items: a dash over the given displayed distance from here.
    /// </summary>
    public void SetOpenDash(float distance)
    {
        OpenDashDistance = distance;
        openDashEndX = transform.position.x + distance / 10f;
        IsOpening = true;
        StartDash();
    }

    /// <summary>
    /// The combo line is full: LBJN dashes until the line runs down (ShortDashOver); Bat turns phantom, longer each round,
    /// and recovers HP by its upgrade. The phantom lasts as long as the car's MP burns at SkillMPCost, as a flight does:
    /// a higher skill star, more MP, a longer phantom.
    /// </summary>
    public void OnComboFull(float round)
    {
        if (GlobalGameData.CurrentCarType == CarType.LBJN)
        {
            dashTime = 0;
            StartDash();
        }
        else if (GlobalGameData.CurrentCarType == CarType.Bat)
        {
            phantomTime = MPMax / SkillMPCost * Mathf.Max(1, round);
            HP = Mathf.Min(HPMax, HP + theRecoverAdd * 10);
        }
    }

    public void ShortDashOver()
    {
        EndDash();
    }

    public void UFODestroy()
    {
        Crash();
    }

    /// <summary>
    /// The UFO is behind the car but has not caught it: the run goes on.
    /// </summary>
    public void UFOAway() { }

    /// <summary>
    /// The car is wrecked: the revive dialog when revive items are left, else the run ends.
    /// </summary>
    void Crash()
    {
        if (IsDead)
        {
            return;
        }
        IsDead = true;
        GlobalGameData.FlyDead = isFlying;
        IsBoosting = false;
        Speed = Vector3.zero;
        dashTime = 0;
        OpenDashDistance = 0;
        IsOpening = false;
        EndDash();
        CheckCombo(false);
        if (DeadEffect != null)
        {
            Instantiate(DeadEffect, transform.position, Quaternion.identity);
        }
        gameObject.SetActiveRecursively(false);
        if (GlobalGameData.ItemLifeCount > 0 && !GlobalGameData.IsInGuide)
        {
            GameUIManager.instance.ShowAskRecoverDialog();
        }
        else
        {
            Dead();
        }
    }

    public void Recover()
    {
        IsDead = false;
        isFlying = false;
        isUsingMP = false;
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        HP = HPMax;
        if (GlobalGameData.fuelCapacityCurrent <= 0)
        {
            GlobalGameData.fuelCapacityCurrent = GlobalGameData.fuelCapacityMax;
        }
        Speed = new Vector3(MinSpeedX, 0, 0);
        SetOpenDash(300);
    }

    /// <summary>
    /// The end of the run: records, this run's coins into the saved totals, the end menu and the distance sent for the ranks.
    /// </summary>
    public void Dead()
    {
        IsDead = true;
        gameObject.SetActiveRecursively(false);
        if (GlobalGameData.IsInGuide)
        {
            TheUIControl.DelayLaterOverGuide();
            return;
        }
        GlobalGameData.UpdateBestRecord();
        SaveCoins();
        if (HighScoreController.instance != null)
        {
            HighScoreController.instance.SubmitScore(GlobalGameData.CurrentRunDistance, GlobalGameData.BestRunDistance);
        }
        // The coins still flying in and the last distance bonus (paid when its tween ends, a second later) land first.
        Invoke("ShowEndMenu", 1.5f);
    }

    /// <summary>
    /// Adds the run's coins not yet saved to the saved totals.
    /// </summary>
    void SaveCoins()
    {
        GlobalGameData.TotalCoin = PlayerPrefs.GetInt("TotalCoin", 0) + GlobalGameData.ThisTimeCoin - coinSaved;
        GlobalGameData.TotalGoldCoin = PlayerPrefs.GetInt("TotalGoldCoin", 0) + GlobalGameData.thisTimeCoinGold - goldSaved;
        PlayerPrefs.SetInt("TotalCoin", GlobalGameData.TotalCoin);
        PlayerPrefs.SetInt("TotalGoldCoin", GlobalGameData.TotalGoldCoin);
        coinSaved = GlobalGameData.ThisTimeCoin;
        goldSaved = GlobalGameData.thisTimeCoinGold;
    }

    void ShowEndMenu()
    {
        SaveCoins();
        EndMenu.SetActiveRecursively(true);
    }

    public void EndGuide()
    {
        GlobalGameData.CurGamingState = GamingState.Normal;
    }

    public void ReloadScene(float delay)
    {
        Invoke("LaterReloadScene", delay);
    }

    void LaterReloadScene()
    {
        Application.LoadLevel("Game");
    }
}

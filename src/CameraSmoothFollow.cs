/*
 * Chooses the player's car for a run and drives a camera that chases it along x. Start reads the
 * car type from PlayerPrefs, or from the guide step, and activates only that entry of
 * AllPlayerCars. It then derives HP, fuel, MP and perk levels from saved upgrade levels and slides
 * item counters in and out with iTween. With IsUseForCamera set, the camera first tracks an
 * opening animation, and LateUpdate hands over to the real car once the clip stops. Every
 * LateUpdate then adjusts follow distances depending on dashing and calls Follow, which sets the
 * camera's speed, height, depth, tilt and shake.
 */
using UnityEngine;

public class CameraSmoothFollow : MonoBehaviour
{
    /// <summary>
    /// Indexed by the integer value of CarType, the same index later used in
    /// AllSkillInfo.AllSkills, so the array order must match the enum.
    /// </summary>
    public Transform[] AllPlayerCars;
    public Transform FollowTarget;

    public Vector3 Offset;
    public bool IsYFixed;
    public float YFixedValue;
    public bool IsZFixed;
    public float ZFixedValue;
    public bool IsRotationYFollow;
    public float ZScaleValue = 0.1f;

    /// <summary>
    /// Rotation captured at the end of Start; IsRotationYFollow adds the target's yaw to its y.
    /// </summary>
    private Vector3 PreAngles;
    /// <summary>
    /// Camera velocity measured in the last Follow; reused for drifting, with y forced to -0.05,
    /// when there is no active target.
    /// </summary>
    public Vector3 PreSpeed;

    public Animation OpenCar;
    public GameObject OpenObject;
    public Vector3 OpenSpeed = new Vector3(1, 0, 0);
    public bool IsOpening = true;
    private bool IsPlayed;

    public Transform CurrentFollow;
    public bool IsUseForCamera;

    public SpriteText MagnetCountText;
    public SpriteText MegaDashCountText;
    public SpriteText DashCountText;
    public SpriteText DoubleCoinText;

    public GameObject MegaDashCount;
    public GameObject DashCount;
    public GameObject DoubleCoinSign;

    public FeiDieControl FeiDie;
    public GameObject LastCarSkillBtns;
    public GameObject ComboLine;

    public GameObject OpenExplodeCars;

    public GameObject BeginBlack;

    public GameObject player_Car;

    void OnDestroy(){
        SDK.HideMoGoAD();
    }
    
    /// <summary>
    /// Set while dashing; on the first non-dashing frame afterwards it resets MaxDistanceFirst to
    /// 0.4 and clears itself.
    /// </summary>
    private bool isDashingOver;

    // Use this for initialization
    void Start()
    {
        GlobalGameData.isCarDashing = false;
        SDK.HideMoGoAD();
        // The black cover fades its alpha to 0 over 2 s, then OnBeginBlackHide deactivates it.
        BeginBlack.SetActiveRecursively(true);
        iTween.ColorTo(BeginBlack, iTween.Hash("a", 0, "time", 2,
            "oncomplete", "OnBeginBlackHide",  "oncompletetarget", gameObject));

        // With nothing saved, the car type is enum value 0.
        GlobalGameData.CurrentCarType = (CarType)PlayerPrefs.GetInt("UsingCar", 0);
        string carString = string.Empty;
        int carType = 0;
        // Deactivate every car so that only the chosen one is active below.
        for (int i = 0; i < AllPlayerCars.Length; i++)
        {
            AllPlayerCars[i].gameObject.SetActiveRecursively(false);
        }

        // The guide overrides the saved car by step; any other step keeps the saved choice.
        if (GlobalGameData.IsInGuide)
        {
            if (GlobalGameData.GuideCarStep == 0)
            {
                GlobalGameData.CurrentCarType = CarType.Car7;
            }
            else if (GlobalGameData.GuideCarStep == 1)
            {
                GlobalGameData.CurrentCarType = CarType.Fly;
            }
            else if (GlobalGameData.GuideCarStep == 2)
            {
                GlobalGameData.CurrentCarType = CarType.Tank;
            }
        }

        carType = (int)GlobalGameData.CurrentCarType;
        // Precondition: the enum value must be a valid index into AllPlayerCars.
        FollowTarget = AllPlayerCars[carType];
        carString = GlobalGameData.GetCarName(GlobalGameData.CurrentCarType);
        FollowTarget.gameObject.SetActiveRecursively(true);

        GlobalGameData.CurrentCarObject = FollowTarget.GetComponent<CarControl>();

        if (GlobalGameData.CurrentCarType == CarType.Last)
        {
            LastCarSkillBtns.SetActiveRecursively(true);
        }
        else
        {
            LastCarSkillBtns.SetActiveRecursively(false);
        }

        // Perk levels stay zero unless the car's case reads them. upgrade3 offsets the HP table
        // index, upgrade1 is the MP level, and upgrade2, upgrade5, upgrade6 and upgrade7 feed the
        // dash, recover, coin and large-car setters.
        int upgrade1 = 0;
        int upgrade2 = 0;
        int upgrade3 = 0;
        int upgrade5 = 0;

        int upgrade6 = 0;
        int upgrade7 = 0;
        float fuelCapacity = 0;

        // Saved _Upgrade2 level minus one; each point adds GlobalGameData.fuelCapacityAdd after
        // the switch.
        int shengmingyongPro = 0;

        switch (GlobalGameData.CurrentCarType)
        {
            case CarType.Car7:

                upgrade6 = PlayerPrefs.GetInt(carString + "_Upgrade1", 0);
                // Keys read with default 1 are shifted down by one, so an unsaved level yields 0;
                // a saved 3 gives 2.
                upgrade3 = PlayerPrefs.GetInt(carString + "_Upgrade2", 1) - 1;
                shengmingyongPro = PlayerPrefs.GetInt(carString + "_Upgrade2", 1) - 1;
                fuelCapacity = GlobalGameData.fuelCapacityBase;

                break;
            case CarType.PiLi:

                upgrade3 = PlayerPrefs.GetInt(carString + "_Upgrade2", 1) - 1;
                shengmingyongPro = PlayerPrefs.GetInt(carString + "_Upgrade2", 1) - 1;
                fuelCapacity = GlobalGameData.fuelCapacityBase;

                break;
            case CarType.Muscle:

                upgrade7 = PlayerPrefs.GetInt(carString + "_Upgrade2", 0);
                upgrade3 = PlayerPrefs.GetInt(carString + "_Upgrade3", 1) - 1;
                shengmingyongPro = PlayerPrefs.GetInt(carString + "_Upgrade2", 1) - 1;
                fuelCapacity = GlobalGameData.fuelCapacityBase + GlobalGameData.fuelCapacityAddCar;

                break;
            case CarType.Fly:

                upgrade1 = PlayerPrefs.GetInt(carString + "_Upgrade1", 1);
                upgrade7 = PlayerPrefs.GetInt(carString + "_Upgrade2", 0);
                upgrade3 = PlayerPrefs.GetInt(carString + "_Upgrade3", 1) - 1;
                shengmingyongPro = PlayerPrefs.GetInt(carString + "_Upgrade2", 1) - 1;
                // Fly gets base fuel plus two car bonuses; guide and trial runs override its saved
                // perk levels.
                fuelCapacity = GlobalGameData.fuelCapacityBase + 2 * GlobalGameData.fuelCapacityAddCar;
                if (GlobalGameData.IsInGuide)
                {
                    upgrade7 = 1;
                }
                if (GlobalGameData.IsTryingCar)
                {
                    upgrade7 = 1;
                    upgrade3 = 4;
                    upgrade1 = 5;
                }
                break;
            case CarType.End:

                upgrade6 = PlayerPrefs.GetInt(carString + "_Upgrade2", 0);
                upgrade3 = PlayerPrefs.GetInt(carString + "_Upgrade3", 1) - 1;
                shengmingyongPro = PlayerPrefs.GetInt(carString + "_Upgrade2", 1) - 1;
                fuelCapacity = GlobalGameData.fuelCapacityBase + GlobalGameData.fuelCapacityAddCar;
                if (GlobalGameData.IsTryingCar)
                {
                    upgrade3 = 4;
                }
                break;
            case CarType.LBJN:

                upgrade1 = PlayerPrefs.GetInt(carString + "_Upgrade1", 1);
                upgrade2 = PlayerPrefs.GetInt(carString + "_Upgrade2", 1);
                upgrade3 = PlayerPrefs.GetInt(carString + "_Upgrade3", 1) - 1;
                shengmingyongPro = PlayerPrefs.GetInt(carString + "_Upgrade2", 1) - 1;
                fuelCapacity = GlobalGameData.fuelCapacityBase;

                break;
            case CarType.Bat:

                upgrade1 = PlayerPrefs.GetInt(carString + "_Upgrade1", 1);
                upgrade5 = PlayerPrefs.GetInt(carString + "_Upgrade2", 0);
                upgrade3 = PlayerPrefs.GetInt(carString + "_Upgrade3", 1) - 1;
                shengmingyongPro = PlayerPrefs.GetInt(carString + "_Upgrade2", 1) - 1;
                fuelCapacity = GlobalGameData.fuelCapacityBase;

                break;
            case CarType.Tank:

                // Tank and Last skip saved HP upgrades, so they read column 1 of the skill table.
                upgrade3 = 0;
                fuelCapacity = GlobalGameData.fuelCapacityBase + GlobalGameData.fuelCapacityAddCar;
                shengmingyongPro = PlayerPrefs.GetInt(carString + "_Upgrade2", 1) - 1;
                break;
            case CarType.Last:

                upgrade3 = 0;
                upgrade1 = 5;
                fuelCapacity = GlobalGameData.fuelCapacityBase + 2 * GlobalGameData.fuelCapacityAddCar;
                shengmingyongPro = PlayerPrefs.GetInt(carString + "_Upgrade2", 1) - 1;

                break;
            default:
                break;
        }
        // Example: saved _Upgrade2 of 3 adds 2 * fuelCapacityAdd to the car's base fuel.
        fuelCapacity += shengmingyongPro * GlobalGameData.fuelCapacityAdd;
        CarControl carControll = FollowTarget.GetComponent<CarControl>();
        // HP is (table value at [car, HP skill, upgrade3 + 1] truncated to int, plus 1) * 50; a
        // table value of 3 gives 200.
        carControll.SetHP(((int)AllSkillInfo.AllSkills[carType, (int)SkillNeedType.SuoYouXingChe_生命值, upgrade3+1] + 1) * 50, fuelCapacity);
        // MP is 50 plus 70 per level: Last's fixed level 5 gives 400, and level 0 gives 50.
        carControll.SetMP(upgrade1 * 70 + 50);
        carControll.SetDashAdd(upgrade2);
        carControll.SetCoinAdd(upgrade6);
        carControll.SetRecoverAdd(upgrade5);
        carControll.SetPressLargeCar(upgrade7);

        //飞行器xx  电动赛车xx   判断是否显示
        if ((CarType.LBJN == GlobalGameData.CurrentCarType && 0 < upgrade2) ||
           (CarType.Bat == GlobalGameData.CurrentCarType && 0 < upgrade5))
        {
            // The combo line stays visible only for LBJN with upgrade2 > 0 or Bat with upgrade5 >
            // 0.
            GlobalGameData.HaveComboLine = true;
        }
        else {
            GlobalGameData.HaveComboLine = false;
            this.ComboLine.SetActiveRecursively(false);
        }

        if (GlobalGameData.IsInGuide)
        {
            //前面那个物体销毁
            Destroy(OpenExplodeCars);
        }
        else
        {
            GlobalGameData.ItemMegaOpenDashCount = PlayerPrefs.GetInt("ItemMegaOpenDashCount", 0);
            if (GlobalGameData.ItemMegaOpenDashCount > 0)
            {
                MegaDashCountText.Text = GlobalGameData.ItemMegaOpenDashCount.ToString();
                // Counters slide in after 1.5 s and slide out after 6 s; the second tween's
                // oncomplete deactivates them.
                iTween.MoveTo(MegaDashCount.gameObject, iTween.Hash("x", 20, "time", 1, "delay", 1.5f));
                iTween.MoveTo(MegaDashCount.gameObject, iTween.Hash("x", 150, "time", 1, "delay", 6.0f, "oncomplete", "OnMegaDashCountHidden", "oncompletetarget", gameObject));
            }

            GlobalGameData.ItemOpenDashCount = PlayerPrefs.GetInt("ItemOpenDashCount", 0);
            if (GlobalGameData.ItemOpenDashCount > 0)
            {
                DashCountText.Text = GlobalGameData.ItemOpenDashCount.ToString();
                iTween.MoveTo(DashCount.gameObject, iTween.Hash("x", -20, "time", 1, "delay", 1.5f));
                iTween.MoveTo(DashCount.gameObject, iTween.Hash("x", -150, "time", 1, "delay", 6.0f, "oncomplete", "OnDashCountHidden", "oncompletetarget", gameObject));
            }
            if (GlobalGameData.IsHaveDoubleCoin)
            {
                DoubleCoinSign.GetComponent<Renderer>().enabled = true;
                iTween.MoveTo(DoubleCoinSign, iTween.Hash("x", -55, "time", 1, "delay", 3.0f));
            }
            else
            {
                DoubleCoinSign.GetComponent<Renderer>().enabled = false;
            }
        }

        PreAngles = transform.eulerAngles;

        // Opening mode hides the real car and follows OpenCar, so the first frames track the
        // animation.
        if (IsUseForCamera)
        {
            FollowTarget.gameObject.SetActiveRecursively(false);
            CurrentFollow = OpenCar.gameObject.transform;
            // TargetPreX still holds 0 here, so this first call derives the target speed from x 0.
            Follow();
            DelayPlayOpening();
        }
        else
        {
            CurrentFollow = FollowTarget;
        }
    }

    void OnBeginBlackHide()
    {
        BeginBlack.SetActiveRecursively(false);
    }

    void OnMagnetCountHidden()
    {
        MagnetCountText.gameObject.SetActiveRecursively(false);
    }
    void OnMegaDashCountHidden()
    {
        MegaDashCount.gameObject.SetActiveRecursively(false);
    }
    void OnDashCountHidden()
    {
        DashCount.gameObject.SetActiveRecursively(false);
    }
    void OnDoubleCoinCountHidden()
    {
        DoubleCoinText.gameObject.SetActiveRecursively(false);
    }
    /// <summary>
    /// Sets IsPlayed so LateUpdate stops returning early and starts checking whether the clip has
    /// finished.
    /// </summary>
    void DelayPlayOpening()
    {
        OpenCar.Play();
        IsPlayed = true;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // The camera stays frozen while a box is open.
        if (GlobalGameData.IsOpeningBox)
        {
            return;
        }
        if (IsUseForCamera && IsOpening)
        {
            if (!IsPlayed)
            {
                return;
            }
            // When the opening clip ends, the real car takes the clip's x and z with y 0 and speed
            // (2, 0, 0). The camera follows the car from then on, and clearing IsUseForCamera
            // makes this happen only once.
            if (!OpenCar.isPlaying)
            {
                IsUseForCamera = false;
                IsOpening = false;
                OpenObject.SetActiveRecursively(false);
                FollowTarget.gameObject.SetActiveRecursively(true);
                CarControl firstCar = FollowTarget.GetComponent<CarControl>();

                firstCar.Speed = new Vector3(2, 0, 0);
                FollowTarget.position = new Vector3(OpenCar.gameObject.transform.position.x, 0, OpenCar.gameObject.transform.position.z);
                CurrentFollow = FollowTarget;
            }
        }

        // With no target, or an inactive one, the camera keeps drifting at its last velocity with
        // a slight downward y.
        if (CurrentFollow == null || !CurrentFollow.gameObject.active)
        {
            PreSpeed.y = -0.05f;
            transform.position += PreSpeed * Time.deltaTime;
            return;
        }

        // While dashing, the offset widens to -0.8, height unlocks, and MinDis and MaxDistance
        // rise by deltaTime per frame up to 0.06 and 1.2. Otherwise they fall back toward -1 and
        // 0.4.
        if (GlobalGameData.isCarDashing && !GlobalGameData.CurrentCarObject.IsDead)
        {
            isDashingOver = true;

            Offset = new Vector3(-0.8f, 0, 0);
            IsYFixed = false;

            MinDis += Time.deltaTime;
            MaxDistance += Time.deltaTime;
            if (MinDis >= 0.06f)
            {
                MinDis = 0.06f;
            }
            if (MaxDistance >= 1.2f)
            {
                MaxDistance = 1.2f;
            }
        }
        else
        {
            Offset = new Vector3(-0.6f, 0, 0);
            IsYFixed = true;

            MinDis -= Time.deltaTime;
            MaxDistance -= Time.deltaTime;
            if (MinDis <= -1)
                MinDis = -1;
            if (MaxDistance <= 0.4f)
                MaxDistance = 0.4f;



            if (isDashingOver)
            {
                isDashingOver = false;
                MaxDistanceFirst = 0.4f;
            }
        }
        
        Follow();
    }

    public float MinDis = 1;
    private float AddSpeedMin = 0.01f;

    private float SpeedXMax = 8;
    public float SpeedX = 0;
    //最慢速度
    private float SpeedXMin;

    //最大值与人当前位置之间的距离,则立即提速
    public float MaxDistance = 1;
    /// <summary>
    /// Lead that triggers an instant match to the target's speed. After it triggers it drops to
    /// MaxDistance, and it is reset to 0.4 after a dash ends.
    /// </summary>
    public float MaxDistanceFirst = 2;

    /// <summary>
    /// Gap at which the proportional approach speed equals the target's own speed.
    /// </summary>
    private float SlowDisX = 0.1f;

    /// <summary>
    /// Target x from the previous Follow and the per-second speed derived from it.
    /// </summary>
    private float TargetPreX;
    private float TargetSpeedX;
    private void Follow()
    {
        Vector3 PrePosition = transform.position;

        // Guards the divisions by deltaTime below; a paused game leaves the camera untouched.
        if (Time.timeScale == 0 || Time.deltaTime == 0)
        {
            return;
        }
        // Example: the target moving from 10.0 to 10.1 in 0.02 s gives 5 units per second.
        TargetSpeedX = (CurrentFollow.position.x - TargetPreX) / Time.deltaTime;
        
        TargetPreX = CurrentFollow.position.x;

        float x = transform.position.x;
        // The camera first advances by the previous frame's speed; the speed computed below only
        // takes effect next frame.
        x += SpeedX * Time.deltaTime;
        // The negative Offset.x keeps the camera behind the target: target 10, camera 9 and offset
        // -0.6 give 0.4.
        float dis  = CurrentFollow.position.x - x + Offset.x;
        if (dis > 0)
        {
            float maxLastSpeedX = SpeedX;
            // The wanted speed scales with the gap: target 5 and dis 0.4 give 20. The last speed
            // plus 0.02 caps how fast the camera accelerates per frame.
            float minInSlowDis = TargetSpeedX * (dis / SlowDisX);
            SpeedX = Mathf.Min(minInSlowDis, maxLastSpeedX + 0.02f);
            // If the target is MaxDistanceFirst or more ahead and faster than the camera, snap to
            // the target's speed.
            if ((CurrentFollow.position.x - x >= MaxDistanceFirst) && (TargetSpeedX > SpeedX))
            {
                MaxDistanceFirst = MaxDistance;
                SpeedX = TargetSpeedX;
            }
            else if (!IsOpening)
            {
                // After the opening, speed is capped at the target speed plus half the gap, e.g. 5
                // + 0.5 * 0.4 = 5.2.
                SpeedX = Mathf.Min(SpeedX, TargetSpeedX + 0.5f * dis);
            }
        }
        else
        {
            // Once the camera has caught up or passed its aim point, it slows to a fifth of the
            // target speed.
            SpeedX = TargetSpeedX * 0.2f;
        }

        // SpeedXMin keeps its default 0, so this step only prevents a negative speed.
        SpeedX = Mathf.Max(SpeedX, SpeedXMin);

        Vector3 targetPosition = new Vector3(x, transform.position.y, transform.position.z);
        transform.position = targetPosition;
        if (IsYFixed)
        {
            transform.position = new Vector3(transform.position.x, YFixedValue, transform.position.z);
        }
        if (IsZFixed)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, ZFixedValue);
        }
        else
        {
            // Without a fixed z, camera z follows a scaled target z: target z 2 with scale 0.1
            // gives 0.2.
            transform.position = new Vector3(transform.position.x, transform.position.y, CurrentFollow.position.z * ZScaleValue);
        }

        // Measured after all position overrides except shake and tilt easing, so the drift branch
        // in LateUpdate reuses this velocity.
        PreSpeed = (transform.position - PrePosition) / Time.deltaTime;

        if (IsRotationYFollow)
        {
            transform.eulerAngles = new Vector3(PreAngles.x, PreAngles.y + CurrentFollow.eulerAngles.y, PreAngles.z);
        }

        if (ShakeTime > 0)
        {
            ShakeTime -= Time.deltaTime;
            // For 0.5 s after Shake, y jitters by up to 0.01 either way around YFixedValue.
            transform.position = new Vector3(transform.position.x, YFixedValue + Random.Range(-0.01f, 0.01f), transform.position.z);
        }

        if (!GlobalGameData.CurrentCarObject.IsOpening)
        {
            //40,0.6,0,3,2
            float rotateX = (40 - (Mathf.Min(3, ((SpeedX - 3) / 2))));
            // The pitch target is 40 minus min(3, (SpeedX - 3) / 2): speed 5 gives 39, and speed 9
            // or more gives 37. Pitch moves toward it at 0.6 degrees per second.
            transform.eulerAngles = new Vector3(GoToTarget(transform.eulerAngles.x, rotateX, 0.6f * Time.deltaTime), transform.eulerAngles.y,  transform.eulerAngles.z);
            // The height target is 1 minus min(0.3, (SpeedX - 3) / 20): speed 5 gives 0.9, and
            // speed 9 or more gives 0.7. Height moves toward it at 0.06 units per second.
            float posY = 1 - Mathf.Min(0.3f, ((SpeedX - 3) / 20));
            transform.position = new Vector3(transform.position.x, GoToTarget(transform.position.y, posY, 0.06f * Time.deltaTime), transform.position.z);
        }
    }

    /// <summary>
    /// Steps curValue toward targetValue by at most maxGo and lands exactly on the target when
    /// within range; (38, 40, 0.5) returns 38.5.
    /// </summary>
    float GoToTarget(float curValue, float targetValue, float maxGo)
    {
        //方向为1
        float direction = 1;
        if (targetValue < curValue)
        {
            direction = -1;
        }

        if (Mathf.Abs(targetValue - curValue) > maxGo)
        {
            curValue += maxGo * direction;
        }
        else
        {
            curValue = targetValue;
        }

        return curValue;
    }

    private float ShakeTime;
    /// <summary>
    /// Starts a 0.5 s vertical jitter that the end of Follow plays out.
    /// </summary>
    public void Shake()
    {
        ShakeTime = 0.5f;
    }
}

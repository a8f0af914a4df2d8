/*
 * Drives one enemy car every frame. Update picks a speed from its flags (IsSelfSpeedUp,
 * IsFollowPlayer, IsAutoMoveZ, the ShiXiChe name check, or a knockback set by OnHit). It then
 * moves the transform directly, keeping z within ±MaxZ and y at 0, and grants the player a
 * wake-flow speed bonus when it drives just ahead of and in line with the player car.
 * OnCollisionEnter routes each contact by tag to CheckBoxCarReduceHP, which drains HP only on
 * BoxCar-tagged cars, and otherwise to OnHit or DirectDestroy. ResetEnemyCar must be called
 * whenever a pooled car is reused, because Unity runs Start only once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 遭遇的车
/// </summary>
public class CarEnemyControl : MonoBehaviour {

	#region public
	/// <summary>
	/// One entry is picked at random whenever the car crashes, so this must hold at least one
	/// effect.
	/// </summary>
	public GameObject[] CarCrashEffects;

	public GameObject SpeedUpEffect;

	public ParticleEmitter[] SpeedUpEffectEmits;

	public ParticleEmitter[] SpeedUpDashEffectEmits;

	public ParticleEmitter CarFire;

	private Rigidbody mRigidBody;

    public bool IsOnFire = false;

	/// <summary>
	/// Units per second, added to the position each frame; x is the forward axis and z the sideways
	/// axis limited by MaxZ.
	/// </summary>
	public Vector3 Speed = new Vector3(0, 0, 0);

	public float MinSpeedX = 1.0f;

	public float MaxSpeedX = 5.0f;

	public float SpeedReduce = 0.01f;

	/// <summary>
	/// Half-width of the road in z; the position is clamped to [-MaxZ, MaxZ], and a knocked-back
	/// car that reaches either bound crashes.
	/// </summary>
	public float MaxZ = 0.4f;

	public GameObject HitEffect;

    public bool IsDead = false;

	public float HitRoadCDMax = 0.5f;

	private float HitRoadCD = 0.0f;

	public int ReduceHP_HitRoad = 1;

	public GameObject[] LuZhangDown;

	public GameObject GoldPrefab;

	public GameObject SilverPrefab;

	public EnemyManager theEnemyManager;

	public GameUIManager theUIManager;

	public Transform CarShadow;

	public GameObject DestroyFire;

	public float carWidth = 0.5f;

	/// <summary>
	/// Copied into CurCoinCountMin/Max; the integer Random.Range excludes its maximum, so the
	/// defaults 1 and 3 pay 1 or 2 coins.
	/// </summary>
	public int CoinCountMin = 1;

	public int CoinCountMax = 3;

	public bool IsCoinBeCollected = false;

	public EnemyCarType TheEnemyCarType = EnemyCarType.Normal;

    public GameObject TheItem;

    public bool IsSelfSpeedUp;

    public Transform HPRenderer;

    /// <summary>
    /// Only CheckBoxCarReduceHP lowers this, and only on BoxCar-tagged cars.
    /// </summary>
    private int HP = 100;

    public int HPMax = 100;

    public ParticleEmitter SpeedUpLeft;
    public ParticleEmitter SpeedUpRight;

    /// <summary>
    /// Seconds until the next ChangeDir probe while IsSelfSpeedUp is set.
    /// </summary>
    private float ChangeDirCD = 1.0f;

    /// <summary>
    /// Sideways direction (-1, 0 or 1) applied as Speed.z = Turn * 0.5 while TurnTime, in seconds,
    /// stays above zero.
    /// </summary>
    private int Turn = 0;

	private float TurnTime = 0;

	public bool IsAutoMoveZ = false;

    public bool IsFollowPlayer = false;
	private float AutoMoveZSpeed = 0.2f;
	private float SlowFollowPlayerSpeed = 0.3f;

	/// <summary>
	/// Forward speed used when the car is not hit; IsSelfSpeedUp raises it to MaxSpeedX, and
	/// MinSpeedXOrig keeps the base value to restore.
	/// </summary>
	private float curMinSpeedX;

	public int CurCoinCountMin;
	public int CurCoinCountMax;
	private float MinSpeedXOrig = 0.0f;

	public bool IsEnemyCarRecycling = false;
    #endregion

    #region private
    CarControl playerCar;

    GameObject carCrashAnim;
    #endregion

    /// <summary>
    /// Restores per-life state for a reused car. It repeats Start's setup and also clears the hit,
    /// wake-flow, rotation, collider and kinematic state left over from the previous life.
    /// </summary>
    public void ResetEnemyCar(){
		Speed = new Vector3(0, 0, 0);
		curMinSpeedX = MinSpeedX;
		MinSpeedXOrig = curMinSpeedX;
        IsDead = false;
		CurCoinCountMin = CoinCountMin;
		CurCoinCountMax = CoinCountMax;
		IsOnFire = false;
        IsCoinBeCollected = false;
		HP = HPMax;

		ChangeDirCD = 1.0f;
		Turn = 0;
		TurnTime = 0;

		// Reset to the base value before adding jitter so that the random offsets do not pile up
		// across reuses.
		SlowFollowPlayerSpeed = 0.3f;
		if (IsFollowPlayer) {
			SlowFollowPlayerSpeed += Random.Range (-0.05f, 0.05f);
		}
		// Starts the car drifting toward a random side, 50/50, at AutoMoveZSpeed.
		if (IsAutoMoveZ) {
			if(Random.Range(0,1.0f) > 0.5f){
				Speed.z = AutoMoveZSpeed;
			}else{
				Speed.z = -AutoMoveZSpeed;
			}
		}

		if(SpeedUpLeft != null && SpeedUpRight != null){
			SpeedUpLeft.emit = false;
			SpeedUpRight.emit = false;
		}

		isHited = false;
		hitSpeed = new Vector3 (0, 0, 0);
		isHitedByPlayer = false;
		curPos = new Vector3(0, 0, 0);

		transform.localEulerAngles = new Vector3(0, 0, 0);
		GetComponent<Collider> ().enabled = true;

		IsEnemyCarRecycling = false;
		isWakeFlowStart = false;
		GetComponent<Rigidbody> ().isKinematic = false;

        playerCar = GlobalGameData.CurrentCarObject;
    }

	/// <summary>
	/// The follow-speed jitter is added to the field initializer's 0.3, giving a value between 0.25
	/// and 0.35.
	/// </summary>
	void Start () {
        HP = HPMax;
        curMinSpeedX = MinSpeedX;
		MinSpeedXOrig = curMinSpeedX;

		CurCoinCountMin = CoinCountMin;
		CurCoinCountMax = CoinCountMax;

		if (IsFollowPlayer) {
			SlowFollowPlayerSpeed += Random.Range (-0.05f, 0.05f);
		}
		if (IsAutoMoveZ) {
			if(Random.Range(0,1.0f) > 0.5f){
				Speed.z = AutoMoveZSpeed;
			}else{
				Speed.z = -AutoMoveZSpeed;
			}
		}
		playerCar = GlobalGameData.CurrentCarObject;
	}

	/// <summary>
	/// Removes the car from the manager's list, so disabled or pooled cars are no longer tracked as
	/// live.
	/// </summary>
	void OnDisable(){
		if (theEnemyManager != null && theEnemyManager.EnemyCarList.Contains (gameObject)) {
			theEnemyManager.EnemyCarList.Remove(gameObject);
		}
    }
		
	/// <summary>
	/// Casts two 2-unit rays forward from points 0.5 ahead and ±0.05 to the sides. If either ray
	/// hits, the car steers away from the nearer road edge, or picks a random side near the centre.
	/// Update then applies Speed.z = Turn * 0.5 for 0.5 s, which is about 0.25 units of sideways
	/// travel.
	/// </summary>
	void ChangeDir(){
		Ray ray = new Ray(transform.position+new Vector3(0.5f, 0, -0.05f), new Vector3(1,0,0));
		Ray ray2 = new Ray(transform.position+new Vector3(0.5f, 0, 0.05f), new Vector3(1,0,0));
		if (Physics.Raycast(ray, 2.0f) || Physics.Raycast(ray2, 2.0f)) 
		{
			if(transform.position.z > 0.2f){
				Turn = -1;
			}else if(transform.position.z < -0.2f){
				Turn = 1;
			}else{
				if(Random.Range(0,1.0f) > 0.5f){
					Turn = 1;
				}else{
					Turn = -1;
				}
			}
			TurnTime = 0.5f;
		}
	}

    Vector3 curPos = new Vector3(0, 0, 0);
	/// <summary>
	/// Set once this car has granted its wake-flow bonus, so it grants at most once until the flag
	/// is cleared.
	/// </summary>
	bool isWakeFlowStart = false;
	/// <summary>
	/// Set by the first OnHit. It switches Update to knockback speeds and enables the crash at the
	/// road edge.
	/// </summary>
	bool isHited = false;
	Vector3 hitSpeed;

	/// <summary>
	/// Records whether the latest hit came from the player; car-to-car collisions read it to credit
	/// chain hits.
	/// </summary>
	bool isHitedByPlayer = false;
	
	void Update () {
		// Speeds up to MaxSpeedX within 1.5 units of the player and drops back only beyond 10
		// units. At distances in between it keeps its current speed.
		if (IsSelfSpeedUp) {
			if (curMinSpeedX < MaxSpeedX) {
				float dist = (transform.position - GlobalGameData.CurrentCarObject.transform.position).magnitude;
				if (dist < 1.5f) {
					curMinSpeedX = MaxSpeedX;
					SpeedUpLeft.emit = true;
					SpeedUpRight.emit = true;
				}
			}
			if (curMinSpeedX > MinSpeedXOrig) {
				float dist = (transform.position - GlobalGameData.CurrentCarObject.transform.position).magnitude;
				if(dist > 10){
					curMinSpeedX = MinSpeedXOrig;
				}
			}

				// Probes for obstacles ahead once per second.
				ChangeDirCD -= Time.deltaTime;
				if (ChangeDirCD <= 0) {
					ChangeDirCD = 1.0f;
					ChangeDir ();
				}
		}

		if (IsDead) {
			return;
		}

        if (!isHited){
			// Cars whose name contains ShiXiChe pace the player's MaxSpeedX instead of using their
			// own speed, and keep their speed unchanged while the player dashes.
			if ((gameObject.name).Contains ("ShiXiChe")) {
				if (!GlobalGameData.isCarDashing) {
					float minSpeedX = GlobalGameData.CurrentCarObject.MaxSpeedX;

                    Vector3 playerPos = GlobalGameData.CurrentCarObject.transform.position;

					if (transform.position.x <= playerPos.x) {
						// A car level with or behind the player catches up at 1.2 times the
						// player's maximum.
						Speed.x = minSpeedX * 1.2f;
					} else {
						//大于当前小车
						if (Speed.x > minSpeedX * 0.9f) {
							// Closes 80% of the excess per second. For example, with a player
							// maximum of 5 the target is 4.5, and a speed of 6 first falls at 1.2
							// per second; the clamp below stops it from overshooting 4.5.
							Speed.x -= 0.8f * (Speed.x - minSpeedX * 0.9f) * Time.deltaTime;
							if (Speed.x <= minSpeedX * 0.9f) {
								Speed.x = minSpeedX * 0.9f;
							}
						}
					}
				}
			}else{
				Speed.x = curMinSpeedX;
			}
            Speed.y = 0;
        }else{
			// A hit from ahead leaves half of the forward speed. A hit from behind scales the
			// forward speed by the knockback, and sideways motion follows the knockback's z.
			if (hitSpeed.x < 0) {
				Speed.x = curMinSpeedX*0.5f;
			} else {
				Speed.x = hitSpeed.x * curMinSpeedX*1.5f;
			}
			Speed.z = hitSpeed.z * curMinSpeedX;
            Speed.y = 0;
        }

		// BigCar-tagged cars become able to grant wake flow again once both global wake totals are
		// back at zero.
		if (GlobalGameData.TotalSmallTime == 0 && GlobalGameData.TotalSmallSpeed == 0 && "BigCar" == gameObject.tag) {
			isWakeFlowStart = false;
		}




		// Grants wake flow when this car is ahead of the player, the gap between the bodies is
		// between 0.02 and 0.8, the z offset is within this car's half-depth, and the player is
		// neither flying nor dashing. For example, with half-widths of 0.3 and 0.25, the centres
		// must be between 0.57 and 1.35 apart.
		if (gameObject.tag.Contains ("Car")) {
			if (transform.position.x > playerCar.transform.position.x && !isWakeFlowStart) {
				if (!playerCar.isFlying) {
					// Half-widths come from each BoxCollider's x size times its scale, so both
					// cars need box colliders.
					float playerCarWidth = ((playerCar.gameObject.GetComponent<Collider> () as BoxCollider).size.x * playerCar.transform.localScale.x) / 2.0f;
					float curCarWidth = ((GetComponent<Collider> () as BoxCollider).size.x * transform.localScale.x) / 2.0f;
					if (transform.position.x - playerCar.transform.position.x < curCarWidth + playerCarWidth + 0.8f) {
						//邻近
						if (transform.position.x - playerCar.transform.position.x > curCarWidth + playerCarWidth + 0.02f) {
							float cur2PlayerZ = Mathf.Abs (transform.position.z - playerCar.transform.position.z);
							float curCarHeight = ((GetComponent<Collider> () as BoxCollider).size.z * transform.localScale.z) / 2.0f;
							if (cur2PlayerZ <= curCarHeight && !GlobalGameData.isCarDashing) {
								GlobalGameData.TotalSmallTime += GlobalGameData.AddSmallTime_Car;
								GlobalGameData.TotalSmallSpeed += GlobalGameData.AddSmallSpeed_Car;

								playerCar.SetWakeFlowAceEffect ();

								// Once the speed total reaches three times AddSmallSpeed_Car, the
								// player dashes and its max speed and both totals are reset. Until
								// then, each grant adds AddSmallSpeed_Car to the max speed.
								if (GlobalGameData.TotalSmallSpeed / GlobalGameData.AddSmallSpeed_Car >= 3) {
									playerCar.Dash ();
									playerCar.StopWakeFlowEffect ();
									playerCar.MaxSpeedX = playerCar.orignMaxSpeedX;
									GlobalGameData.TotalSmallSpeed = 0;
									GlobalGameData.TotalSmallTime = 0;
								} else {
									playerCar.MaxSpeedX += GlobalGameData.AddSmallSpeed_Car;
								}

								isWakeFlowStart = true;
							}
						}
					}
				}
			}
		}

		// Sets the sideways speed for the current turn; the follow and auto-move blocks below run
		// later and can override it.
		if (IsSelfSpeedUp) {
			if (TurnTime > 0) {
				TurnTime -= Time.deltaTime;
				Speed.z = Turn * 0.5f;
			} else {
				Speed.z = 0;
			}
		}



        // While isMeteorNormal holds and the player is within 2 units, steers toward the player's
        // z with a ±0.05 dead zone.
        if (IsFollowPlayer) {
            if (!IsDead && !isHited) {
				if (GlobalGameData.isMeteorNormal) {
					float dist = (transform.position - GlobalGameData.CurrentCarObject.transform.position).magnitude;
					if (dist < 2.0f) {
						if (transform.position.z - GlobalGameData.CurrentCarObject.transform.position.z > 0.05f) {
							Speed.z = -SlowFollowPlayerSpeed;
						} else if (transform.position.z - GlobalGameData.CurrentCarObject.transform.position.z < -0.05f) {
							Speed.z = SlowFollowPlayerSpeed;
						} else {
							Speed.z = 0;
						}
					}
				}
            }
        }
		if (IsAutoMoveZ) {
			if (!IsDead && !isHited) {
				// Reverses 0.05 before each edge, so the car turns before the clamp below would
				// pin it.
				if (transform.position.z >= MaxZ - 0.05f) {
					Speed.z = -AutoMoveZSpeed;
				} else if (transform.position.z <= -MaxZ + 0.05f) {
					Speed.z = AutoMoveZSpeed;
				}
			}
		}

        curPos = transform.position;
		curPos += Speed * Time.deltaTime;

		// A knocked-back car that reaches the road edge crashes. It plays a sound chosen by car
		// type, then spawns a crash effect. Active cars whose names match the listed prefixes
		// return to the pool; any other car is instantiated fresh and destroyed.
		if (isHited) {
			if (curPos.z >= MaxZ || curPos.z <= -MaxZ) {
				if (TheEnemyCarType == EnemyCarType.Normal || TheEnemyCarType == EnemyCarType.JingChe) {
					AudioManager.Instance.PlaySound ("EnemyCarSmallDead");
				} else if (TheEnemyCarType == EnemyCarType.ItemCar || TheEnemyCarType == EnemyCarType.YunChaoChe) {
					AudioManager.Instance.PlaySound ("EnemyCarMiddleDead");
				} else {
					AudioManager.Instance.PlaySound ("EnemyCarBigDead");
				}

				if (gameObject.active) {
					if ((gameObject.name).Contains ("Car_EnemyTank")
					|| (gameObject.name).Contains ("Car_Bus")
					|| (gameObject.name).Contains ("Car_HuoChe")
					|| (gameObject.name).Contains ("Car_YunChaoChe")
					|| (gameObject.name).Contains ("Car_ShiXiChe")
					|| (gameObject.name).Contains ("Car_Normal")
					|| (gameObject.name).Contains ("Car_MianBaoChe")
					|| (gameObject.name).Contains ("Car_KaChe")
					|| (gameObject.name).Contains ("Car_JingChe")
					) {
						int index = Random.Range (0, CarCrashEffects.Length);
						RecycleAllResources.Instance.GetAPrefabResource (CarCrashEffects[index].name, transform.position);
						RecycleAllResources.Instance.RecycleInsResource (gameObject);
					} else {
						Instantiate (CarCrashEffects [Random.Range (0, CarCrashEffects.Length)], transform.position, Quaternion.identity);
						Destroy (gameObject);
					}
				} else {
					Instantiate (CarCrashEffects [Random.Range (0, CarCrashEffects.Length)], transform.position, Quaternion.identity);
					Destroy (gameObject);
				}
			}
		}

		// Clamping comes after the edge check, so the check sees the unclamped position.
		curPos.z = Mathf.Min (curPos.z, MaxZ);
		curPos.z = Mathf.Max (curPos.z, -MaxZ);

		if (curPos.y < 0) {
			Speed.y = 0;
		}
		curPos.y = 0;

        transform.position = curPos;

        // Yaw follows the sideways speed; Speed.z = 0.5 gives -5 degrees.
        transform.localEulerAngles = new Vector3(0, -10f * Speed.z, 0);

    }

	/// <summary>
	/// Spawns a pooled hit effect at the first contact point on every collision, then dispatches on
	/// the other object's tag. Whenever this car is a BoxCar, CheckBoxCarReduceHP absorbs the hit
	/// as damage and the branch's normal effect is skipped.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		ContactPoint contact = collision.contacts [0];
		Collider otherCollider = contact.otherCollider;

		GameObject ins = RecycleAllResources.Instance.GetAPrefabResource (HitEffect.name, contact.point);

		// Hit by a BoxCar: a BoxCar takes 30 damage, and any other car is destroyed without player
		// credit.
		if (otherCollider.gameObject.tag == "BoxCar") {
			if (!CheckBoxCarReduceHP (30, false)) {
				DirectDestroy (false, false);
			}
		} else if (otherCollider.gameObject.tag == "Car" || otherCollider.gameObject.tag == "BigCar") {
			CarEnemyControl ec = otherCollider.gameObject.GetComponent<CarEnemyControl> ();
			// If either car was knocked by the player, the player collects coins, plus a combo
			// when this car was the one knocked. The other car is knocked back with force 1 and
			// inherits player credit.
			if (isHitedByPlayer || ec.isHitedByPlayer) {
				if (isHitedByPlayer) {
					GlobalGameData.CurrentCarObject.CheckCombo (true);
				}
				GlobalGameData.CurrentCarObject.AddCoin (Random.Range (CurCoinCountMin, CurCoinCountMax)+GlobalGameData.CurrentCarObject.theCoinAdd, transform.position, true, true);
				if(!CheckBoxCarReduceHP(20, true)){
					ec.OnHit (transform.position, 1.0f, true);
				}
			} else {
				if(!CheckBoxCarReduceHP(20, false)){
					ec.OnHit (transform.position, 1.0f, false);
				}
			}
		} else if (otherCollider.gameObject.tag == "YunShi"
		    || otherCollider.gameObject.tag == "YunShiBlue") {
			// A BoxCar takes 30 damage; any other car is knocked back with force 2. In both cases
			// the body becomes kinematic, so physics stops pushing it.
			if(!CheckBoxCarReduceHP(30, false)){
				this.OnHit (otherCollider.gameObject.transform.position, 2.0f, false);
			}
			gameObject.GetComponent<Rigidbody> ().isKinematic = true;
		} else if (otherCollider.gameObject.tag == "Bullet") {
			// The bullet's TankBulletControl sits on the collider's grandparent. The kill counter
			// increases whether this car is destroyed or only damaged.
			TankBulletControl tankBulletControl = otherCollider.transform.parent.parent.gameObject.GetComponent<TankBulletControl>();
			if (tankBulletControl != null) {
				tankBulletControl.Explode ();
			}
			if (HP > 0 && gameObject.tag=="BoxCar") {
				GetComponent<Rigidbody> ().isKinematic = true;
				otherCollider.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			}

			if (!CheckBoxCarReduceHP (55, true)) {
				GlobalGameData.CurrentCarObject.CheckCombo (true);
				this.DirectDestroy (true, true);
			}

			GlobalGameData.ThisTimeTankBulletKill++;
		} else if (otherCollider.gameObject.tag == "Laser") {
			// 100 damage matches the default HPMax, so a BoxCar at full default HP is destroyed
			// inside CheckBoxCarReduceHP.
			if (!CheckBoxCarReduceHP (100, true)) {
				GlobalGameData.CurrentCarObject.CheckCombo (true);
				this.DirectDestroy (true, true);
			}
		} else if (otherCollider.gameObject.tag == "LuZhang") {
			// A non-BoxCar is knocked back with force 0.5 and the obstacle is removed; a BoxCar
			// takes 10 damage and the obstacle stays.
			if (!CheckBoxCarReduceHP (10, false)) {
				OnHit (otherCollider.gameObject.transform.position, 0.5f, false);
				GlobalGameData.CurrentCarObject.PlayLuZhangDown (otherCollider.gameObject.transform.position);
				Destroy (otherCollider.gameObject);
			}
		}
	}

	/// <summary>
	/// Returns true for every BoxCar, even when the damage destroys it, so callers skip their
	/// normal handling. HP stops at 0, and the HP bar texture shifts by the fraction lost; for
	/// example, 45 of 100 gives an offset of 0.55.
	/// </summary>
	public bool CheckBoxCarReduceHP(int cuthp, bool isHitByPlayer){
		if (gameObject.tag == "BoxCar") {
			HP -= cuthp;
			if (HP <= 0) {
				HP = 0;
				this.DirectDestroy (isHitByPlayer, false);
			}
			HPRenderer.GetComponent<Renderer> ().material.mainTextureOffset = new Vector2 (1.0f - (float)HP / (float)HPMax, 0);
			return true;
		}
		return false;
	}

	/// <summary>
	/// IsDead makes repeat calls do nothing. A player kill releases the carried item toward the
	/// player and updates the records. The coin payout happens only once, because the coin counts
	/// are zeroed afterwards.
	/// </summary>
	public void DirectDestroy(bool isByPlayer, bool isAddCoin){
		if (IsDead) {
			return;
		}

		if (isByPlayer) {
			if (TheEnemyCarType == EnemyCarType.ItemCar && TheItem != null) {
                if (TheItem.transform.parent != null) {
					this.TheItem.GetComponent<Rigidbody> ().isKinematic = false;
                    this.TheItem.transform.parent = null;
                    MoveTo moveto = TheItem.GetComponent<MoveTo>();
					moveto.SetTarget (GlobalGameData.CurrentCarObject.transform);
                }
			}
			RefreshGlobalRecord ();
			if (isAddCoin && CurCoinCountMin > 0) {
				GlobalGameData.CurrentCarObject.AddCoin (Random.Range (CurCoinCountMin, CurCoinCountMax)+GlobalGameData.CurrentCarObject.theCoinAdd, transform.position, false, true);
				CurCoinCountMin = CurCoinCountMax = 0;
			}
		}

		if (TheEnemyCarType == EnemyCarType.Normal || TheEnemyCarType == EnemyCarType.JingChe) {
			AudioManager.Instance.PlaySound ("EnemyCarSmallDead");
		} else if (TheEnemyCarType == EnemyCarType.ItemCar || TheEnemyCarType == EnemyCarType.YunChaoChe) {
			AudioManager.Instance.PlaySound ("EnemyCarMiddleDead");
		} else {
			AudioManager.Instance.PlaySound ("EnemyCarBigDead");
		}

		// Active cars with matching prefab names return to RecycleAllResources; inactive or
		// unmatched cars are destroyed.
		if (gameObject.active) {
			if (
				(gameObject.name).Contains ("Car_EnemyTank")
				|| (gameObject.name).Contains ("Car_Bus")
				|| (gameObject.name).Contains ("Car_HuoChe")
				|| (gameObject.name).Contains ("Car_YunChaoChe")
				|| (gameObject.name).Contains ("Car_ShiXiChe")
				|| (gameObject.name).Contains ("Car_Normal")
				|| (gameObject.name).Contains ("Car_MianBaoChe")
				|| (gameObject.name).Contains ("Car_KaChe")
				|| (gameObject.name).Contains ("Car_JingChe")
			) {
				int index = Random.Range (0, CarCrashEffects.Length);
				RecycleAllResources.Instance.GetAPrefabResource (CarCrashEffects [index].name, transform.position);
				RecycleAllResources.Instance.RecycleInsResource (gameObject);
			} else {
				Instantiate (CarCrashEffects [Random.Range (0, CarCrashEffects.Length)], transform.position, Quaternion.identity);
				Destroy (gameObject);
			}
		} else {
			Instantiate (CarCrashEffects [Random.Range (0, CarCrashEffects.Length)], transform.position, Quaternion.identity);
			Destroy (gameObject);
		}

        IsDead = true;
	}

	/// <summary>
	/// Picks a random prefab, so LuZhangDown needs at least one entry.
	/// </summary>
	public void PlayLuZhangDown(Vector3 pos){
		Instantiate (LuZhangDown[Random.Range(0, LuZhangDown.Length)], pos, Quaternion.identity);
	}

	/// <summary>
	/// The hitter flag updates on every call, but only the first call sets the knockback. The z
	/// offset is kept at 0.1 or more before normalizing, so there is always a sideways push toward
	/// the edge. For example, an offset of (0.5, 0, 0.02) becomes (0.5, 0, 0.1), which normalizes
	/// to about (0.98, 0, 0.196).
	/// </summary>
	public void OnHit(Vector3 otherPosition, float force, bool hitByPlayer){
		isHitedByPlayer = hitByPlayer;
		if (isHited) {
			return;
		}
		isHited = true;

		Vector3 forcev3;
		forcev3 = (transform.position - otherPosition);
		if (Mathf.Abs (forcev3.z) < 0.1f) {
			if (forcev3.z < 0) {
				forcev3.z = -0.1f;
			} else {
				forcev3.z = 0.1f;
			}
		}
		forcev3.Normalize ();
		hitSpeed = forcev3 * force;

		// On a player hit, the item flies to the player. On any other hit, the item is dropped
		// upright on the road at y 0.
		if (hitByPlayer) {
			RefreshGlobalRecord ();
			if (TheEnemyCarType == EnemyCarType.ItemCar && TheItem != null) {
                if (TheItem.transform.parent != null) {
					TheItem.GetComponent<Rigidbody> ().isKinematic = false;
                    TheItem.transform.parent = null;
                    MoveTo moveto = TheItem.GetComponent<MoveTo>();
					moveto.SetTarget (GlobalGameData.CurrentCarObject.transform);
                }
			}
		} else {
			if (TheEnemyCarType == EnemyCarType.ItemCar && TheItem != null) {
				if (TheItem.transform.parent != null) {
					TheItem.GetComponent<Rigidbody> ().isKinematic = false;
					TheItem.transform.parent = null;
					TheItem.transform.position = new Vector3 (TheItem.transform.position.x,0,TheItem.transform.position.z);
					TheItem.transform.eulerAngles = new Vector3 (0,0,0);
				}
			}
		}
    }

	/// <summary>
	/// Marks the car dead and disables its collider without removing the object here. It spawns
	/// fire and sends any carried item to the player. During the Fly guide, the second press ends
	/// the guide and reloads the scene after 3 seconds.
	/// </summary>
	public void OnUpPress(){
		IsDead = true;
		GetComponent<Collider> ().enabled = false;
		Instantiate (DestroyFire, transform.position, Quaternion.identity);

		if(TheEnemyCarType == EnemyCarType.ItemCar && TheItem != null){
			if (TheItem.transform.parent != null) {
				this.TheItem.GetComponent<Rigidbody> ().isKinematic = false;
				this.TheItem.transform.parent = null;
				MoveTo moveto = TheItem.GetComponent<MoveTo> ();
				moveto.SetTarget(GlobalGameData.CurrentCarObject.transform);
			}
        }

		GlobalGameData.ThisTimeJumpPressCar++;
		if (GlobalGameData.ThisTimeJumpPressCar >= 2 && GlobalGameData.IsInGuide) {
			if (GlobalGameData.CurrentCarType == CarType.Fly) {
				if (GlobalGameData.CurGamingState == GamingState.Guide_FlyPress) {
					GlobalGameData.CurrentCarObject.EndGuide ();
					GlobalGameData.GuideCarStep = 2;
					GlobalGameData.CurrentCarObject.ReloadScene (3.0f);
				}
			}
		}

		RefreshGlobalRecord ();
	}


	public void OnUpPressDone(){
	}

	/// <summary>
	/// Increases the total hit count and, for the four listed car types, that type's own counter.
	/// </summary>
	public void RefreshGlobalRecord(){
		GlobalGameData.ThisTimeHitCarCount++;
		if (TheEnemyCarType == EnemyCarType.YunChaoChe) {
			GlobalGameData.ThisTimeHitYunChaoCheCount++;
		} else if (TheEnemyCarType == EnemyCarType.JingChe) {
			GlobalGameData.ThisTimeHitJingCheCount++;
		} else if (TheEnemyCarType == EnemyCarType.DaKaChe) {
			GlobalGameData.ThisTimeHitDaKaCheCount++;
		} else if (TheEnemyCarType == EnemyCarType.Tank) {
			GlobalGameData.ThisTimeHitTankCount++;
		}
	}
}

/*
 * Spawns obstacles and enemies picked from PrefabObjs ahead of the camera when accumulated
 * progress reaches a random gap, but only in the configured game and gaming state. Progress counts
 * distance or, with IsGenByTime, seconds, and is sped up by as much as 1 + SpeedScale as run
 * distance approaches 3000. Listed car prefabs come from the RecycleAllResources pool, others are
 * instantiated, and spawned objects are registered with CarManager when one is set. YunShi picks
 * spawn nothing at once: a warning slides in, and YunShiWarningFunction spawns the object when the
 * slide ends.
 */
using UnityEngine;
using System.Collections;

public class GeneratePrefabLogic : MonoBehaviour 
{
	public GameObject[] PrefabObjs;
	public GameObject YunShiWarning;
	
	private GameObject genObj;
	
	public bool IsGenZConverse = false;
	
	public bool IsGenPositionZFixed;
	public float[] GenPositionZArrow;
	
	public float GenCD = 2f;
    public float GenCDFloat = 1.5f;
	
	public float GenPositonXForward = 5f;
	public float GenPositonXForwardMax = 10f;
	public float GenPositonZMin = 0.9f;
	public float GenPositonZMax = 1.05f;
	
	public bool IsUsePrefabPosition = false;
	public float GenPositionY;
	
	public float mGenCD;
	public float mGenTime;
	
	public EnemyManager CarManager;
	private Camera mainCamera;
	
	private GameObject usePrefab;
	
	public bool IsAlwaysGenerate = false;
	public GamingState EffectGamingState;
	
	private Vector3 GenPosition;
	
	/// <summary>
	/// A positive value is a lifetime in seconds, after which the spawner destroys itself; -1 keeps
	/// it. It counts down only while the guide mode matches.
	/// </summary>
	public float LastTime = -1f;
	
	public bool IsCarTeam= false;
	
	/// <summary>
	/// If positive, the first random pick is limited to indices below this value; it is then set to
	/// -1, so later picks use the whole array.
	/// </summary>
	public int FirstTimeRestrict = -1;
	
	void Start()
	{
		mainCamera = Camera.main;
		
		mGenCD = Random.Range(GenCD - GenCDFloat, GenCD + GenCDFloat);
	}
	
	public bool IsGenByTime = false;
	/// <summary>
	/// While run distance is below this positive value, only PrefabObjs[0] is spawned.
	/// </summary>
	public float DistanceOnlyOne;
	
	public bool IsGuidMode = false;
	
	public bool IsNeedAddToList = true;
	
	public bool IsMute = false;
	
	float QuickByDistanceBase = 3000.0f;
	
	public float SpeedScale = 1.0f;
	void Update()
	{
		// A spawner runs only when IsGuidMode matches whether the guide is active.
		if (GlobalGameData.IsInGuide && !IsGuidMode)
			return;
		
		if (!GlobalGameData.IsInGuide && IsGuidMode)
			return;
		
		if (LastTime > 0f)
		{
			LastTime -= Time.deltaTime;
			if (LastTime <= 0f)
			{
				Destroy(gameObject);
			}
		}
		
		if (GlobalGameData.CurGameState != GameState.Gaming)
			return;
		
		if (!IsAlwaysGenerate && GlobalGameData.CurGamingState != EffectGamingState)
		{
			return;
		}
		else if (GlobalGameData.CurrentCarObject.IsDead)
		{
			return;
		}
		
		// Example: SpeedScale 1 at distance 1500 gives 1.5 times progress; from 3000 on it stays
		// at 2.
		if (IsGenByTime)
			mGenTime += Time.deltaTime * (1 + SpeedScale * Mathf.Min(1, GlobalGameData.CurrentRunDistance / QuickByDistanceBase));
		else
			mGenTime += GlobalGameData.DeltaDistance * (1 + SpeedScale * Mathf.Min(1, GlobalGameData.CurrentRunDistance / QuickByDistanceBase));
				
		if (mGenTime >= mGenCD)
		{
			mGenCD = Random.Range(GenCD - GenCDFloat, GenCD + GenCDFloat);
			mGenTime = 0;
			
			float GenZPosition = 0;
			
			if (DistanceOnlyOne > 0 && GlobalGameData.CurrentRunDistance < DistanceOnlyOne)
			{
				usePrefab = PrefabObjs[0];
			}
			else if (FirstTimeRestrict > 0)
			{
				usePrefab = PrefabObjs[Random.Range(0, FirstTimeRestrict)];
				FirstTimeRestrict = -1;
			}
			else
			{
				// In the LuZhang state at distance index 3 or 4, with a LuZhang first entry, only
				// indices 0 to 3 are picked.
				if ((GlobalGameData.currentDistanceIndex == 3 || GlobalGameData.currentDistanceIndex == 4)&& GlobalGameData.CurGamingState == GamingState.LuZhang && PrefabObjs[0].name.Contains("LuZhang"))
				{
					usePrefab = PrefabObjs[Random.Range(0, 4)];
				}
				else
					usePrefab = PrefabObjs[Random.Range(0, PrefabObjs.Length)];
			}
			
			// The returns below still use up the gap, since mGenCD and mGenTime were already
			// reset, so a skipped spawn waits a full new interval.
			if (usePrefab.name == "YunShi" || EffectGamingState == GamingState.YunShi)
			{
				if (!GlobalGameData.isMeteorNormal)
					return;
			}
			
			if (GlobalGameData.currentDistanceIndex == 1 && usePrefab.name.Contains("LuZhang"))
			{
				return;
			}
			
			if (GlobalGameData.currentDistanceIndex == 2 && GlobalGameData.CurGamingState == GamingState.LuZhang)
			{
				return;
			}
			
			if (IsUsePrefabPosition)
			{
				GenPosition = new Vector3(mainCamera.transform.position.x + Random.Range(GenPositonXForward,GenPositonXForwardMax), usePrefab.transform.position.y, usePrefab.transform.position.z);
			}
			else
			{
				float GenPositionZ = 0;
				
				if(!IsGenPositionZFixed)
				{
					GenPositionZ = Random.Range(GenPositonZMin, GenPositonZMax);
					// With IsGenZConverse set, one pick in four mirrors Z to the other side.
					if (IsGenZConverse && Random.Range(0, 4) == 0)
						GenPositionZ = -GenPositionZ;	
				}
				else
				{
					GenPositionZ = GenPositionZArrow[Random.Range(0, GenPositionZArrow.Length)];
				}
				
				GenZPosition = GenPositionZ;
				
				GenPosition = new Vector3(mainCamera.transform.position.x + Random.Range(GenPositonXForward, GenPositonXForwardMax), GenPositionY, GenPositionZ);
			}
			
			// ShiXiChe spawns behind the camera, reusing the Z chosen above, which stays 0 when
			// IsUsePrefabPosition is on.
			if (usePrefab.name.Contains("ShiXiChe"))
			{
				GenPosition = new Vector3(mainCamera.transform.position.x - Random.Range(GenPositonXForward, GenPositonXForwardMax), GenPositionY, GenZPosition);
			}
			
			if (usePrefab.name.Contains("YunShi"))
			{
				// Nothing is spawned now, so no earlier object is added to the enemy list below.
				genObj = null;
				// With no warning object, or with the car dead, the YunShi pick spawns nothing.
				if (YunShiWarning != null && !GlobalGameData.CurrentCarObject.IsDead)
				{
					AudioManager.Instance.PlaySound("YunShiAlert");
					
					iTween.MoveFrom(YunShiWarning, iTween.Hash("x", -150, "time", 1.0f, "islocal", true));
				
					Hashtable hash = new Hashtable ();
					hash.Add ("A Position", GenPosition);
					hash.Add ("A Object", usePrefab);
					
					iTween.MoveTo(YunShiWarning, iTween.Hash("x", -1, "time", 1.0f, "onComplete", "YunShiWarningFunction", "oncompletetarget",gameObject, "oncompleteparams", hash));
				}
			}
			
			else if (usePrefab.name.Contains("FeiDie") || 
					 usePrefab.name.Contains("Car_EnemyTank") || 
					 usePrefab.name.Contains("Car_YunChaoChe") || 
					 "Car_Bus" == usePrefab.name || 
					 "Car_HuoChe" == usePrefab.name ||
					 usePrefab.name.Contains("Car_Normal") || 
					 usePrefab.name.Contains("Car_MianBaoChe") || 
					 usePrefab.name.Contains("Car_KaChe") || 
					 usePrefab.name.Contains("Car_JingChe"))
			{
				genObj = RecycleAllResources.Instance.GetAPrefabResource(usePrefab.name, GenPosition);
			}
			else
			{
				genObj = Instantiate(usePrefab, GenPosition, usePrefab.transform.rotation) as GameObject;
			}
			
			
			// With IsCarTeam, each child is registered and must carry a CarEnemyControl; otherwise
			// the spawned object itself must.
			if (CarManager != null && IsNeedAddToList && genObj != null)
			{
				if (IsCarTeam)
				{
					for(int i=0; i < genObj.transform.childCount;i++)
					{
						Transform subC = genObj.transform.GetChild(i);
						CarManager.EnemyCarList.Add(subC.gameObject);
						subC.GetComponent<CarEnemyControl>().theEnemyManager = CarManager;
					}
				}
				else{
					CarManager.EnemyCarList.Add(genObj);
					genObj.GetComponent<CarEnemyControl>().theEnemyManager = CarManager;
				}
			}
		}
	}
	
	/// <summary>
	/// Completion callback of the warning slide: slides the warning out, stops the alert and takes
	/// the pooled object at the stored position. That object is not added to CarManager's list.
	/// </summary>
	void YunShiWarningFunction(object obj)
	{
		Hashtable hash = (Hashtable)obj;
		
		iTween.MoveTo(YunShiWarning, iTween.Hash("x", -150, "time", 1.0f));
		AudioManager.Instance.StopSound("YunShiAlert");
		
		genObj = RecycleAllResources.Instance.GetAPrefabResource(((GameObject)hash["A Object"]).name, (Vector3)hash["A Position"]);
	}
}

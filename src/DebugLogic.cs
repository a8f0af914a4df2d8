/*
 * Applies inspector debug switches at start. It can wipe all PlayerPrefs, mark the guides as
 * passed, grant a large coin and gold balance, reset lives to three, or lift the life cap. The
 * instance is published in Awake so other scripts' Start methods can read the flags, and the
 * object survives scene loads.
 */
using UnityEngine;

/************这是调试脚本，如何使用请阅读文档****************/
public class DebugLogic : MonoBehaviour
{
	public static DebugLogic instance;
	
	public bool isDebugClearData;
	
	public bool isDebugSkipGuide;
	
	public bool isDebugAddCoin;
	
	public bool isDebugClickProfileIntoDebugMode;
	
	public bool isDebugUseSetTime;
	
	public bool isDebugUseLocalTime;
	
	public bool isDebugGameLifeReset;
	
	public bool isDebugGameLifeDoNotLimit;
	
	public bool isDebugCanPlayNetUnreachable;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start ()
	{
		DontDestroyOnLoad(gameObject);
		
		if(isDebugClearData)
		{
			PlayerPrefs.DeleteAll();
			
			PlayerPrefs.DeleteKey("IsHaveDoubleCoin");			
			PlayerPrefs.DeleteKey("addSpeedCar7");
			PlayerPrefs.DeleteKey("addSpeedPiLi");
			PlayerPrefs.DeleteKey("addSpeedMuscle");
			PlayerPrefs.DeleteKey("addSpeedFly");
			PlayerPrefs.DeleteKey("addSpeedEnd");
			PlayerPrefs.DeleteKey("addSpeedLBJN");
			PlayerPrefs.DeleteKey("addSpeedBat");
			PlayerPrefs.DeleteKey("addSpeedTank");
			PlayerPrefs.DeleteKey("addSpeedLast");
			
			PlayerPrefs.DeleteKey("Car7_Upgrade2");
			PlayerPrefs.DeleteKey("PiLi_Upgrade2");
			PlayerPrefs.DeleteKey("Muscle_Upgrade2");
			PlayerPrefs.DeleteKey("Fly_Upgrade2");
			PlayerPrefs.DeleteKey("End_Upgrade2");
			PlayerPrefs.DeleteKey("LBJN_Upgrade2");
			PlayerPrefs.DeleteKey("Bat_Upgrade2");
			PlayerPrefs.DeleteKey("Tank_Upgrade2");
			PlayerPrefs.DeleteKey("Last_Upgrade2");
		}
		
		if(isDebugSkipGuide)
		{
			PlayerPrefs.SetInt("IsGuidePass",1);
			PlayerPrefs.SetInt("StoreGuideOver",1);
		}
		
		if(isDebugAddCoin)
		{
			// Both totals are also written to PlayerPrefs, so they remain after the switch is
			// turned off.
			GlobalGameData.TotalCoin = 1000000;
			GlobalGameData.TotalGoldCoin = 50000;
			
			PlayerPrefs.SetInt("TotalCoin",GlobalGameData.TotalCoin);
			PlayerPrefs.SetInt("TotalGoldCoin",GlobalGameData.TotalGoldCoin);
		}
		
		if(isDebugGameLifeReset)
		{
			GlobalGameData.lifeCurrent = 3;
			PlayerPrefs.SetInt("LifeCurrent",GlobalGameData.lifeCurrent);
		}
		
		if(isDebugGameLifeDoNotLimit)
		{
			// The cap is changed in memory only and is not saved, so it holds just for the current
			// run.
			GlobalGameData.lifeMax = 1000000;
		}
		
	}
}

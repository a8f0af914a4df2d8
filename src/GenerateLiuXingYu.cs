/*
 * Spawns bursts of usePrefab ahead of the camera, spaced by run distance and skipped during the
 * guide. Each gap is rerolled within GenCD ± GenCDFloat, progress builds faster as distance grows,
 * and burst size rises by one per 10000 distance, capped near 10.
 */
using UnityEngine;

public class GenerateLiuXingYu : MonoBehaviour 
{
	public GameObject usePrefab;
	
	public float GenCD = 20f;
    public float GenCDFloat = 5f;
	public float mGenCD;
	public float mGenTime;
	
	public int YunShiCount = 10;
	
	public float GenPositonZMin = -1.05f;
	public float GenPositonZMax = 1.05f;
	public float GenPositonXForward = 5f;
	
	private Camera mainCamera;
	
	void Start()
	{
		if (GlobalGameData.IsInGuide)
		{
			Destroy(gameObject);
		}
		
		mainCamera = Camera.main;
		
		mGenCD = Random.Range(GenCD - GenCDFloat, GenCD + GenCDFloat);
		mGenTime = 0;
	}
	
	float QuickByDistanceBase = 10000.0f;
	
	public float SpeedScale = 3f;
	void Update()
	{
		if (GlobalGameData.CurrentCarObject.IsDead)
		{
			return;
		}
		
		// The multiplier rises from 1 to 1 + 2·SpeedScale at distance 20000; with SpeedScale 3
		// that is 7 times as fast.
		mGenTime += GlobalGameData.DeltaDistance * (1 + SpeedScale * Mathf.Min(2f, GlobalGameData.CurrentRunDistance / QuickByDistanceBase));
		
		if (mGenTime >= mGenCD)
		{
			mGenCD = Random.Range(GenCD - GenCDFloat, GenCD + GenCDFloat);
			
			mGenTime = 0;
			
			// Example: distance 15000 gives 25000/10000 = 2, so Random.Range(4, 5) always returns
			// 4; results of 10 or more become 9 or 10.
			YunShiCount = Random.Range(2+(int)((QuickByDistanceBase + GlobalGameData.CurrentRunDistance) / QuickByDistanceBase), 3+(int)((QuickByDistanceBase + GlobalGameData.CurrentRunDistance) / QuickByDistanceBase));
			
			if (YunShiCount >= 10)
			{
				YunShiCount= Random.Range(9, 11);
			}
			
			GenerateYunShi();
		}
		
	}
	
	void GenerateYunShi()
	{
		if (usePrefab.name == "YunShi")
		{
			if (!GlobalGameData.isMeteorNormal)
				return;
		}
		
		// Decrements before spawning and recurses while the count stays at 0 or above, so a count
		// of N spawns N objects.
		YunShiCount --;
		
		if (YunShiCount >= 0)
		{
			Vector3 GenPosition = new Vector3(mainCamera.transform.position.x + Random.Range(0, GenPositonXForward), 2, Random.Range(GenPositonZMin,GenPositonZMax));
			Instantiate(usePrefab, GenPosition, Quaternion.identity);
			
			GenerateYunShi();
		}
		
	}
	
}

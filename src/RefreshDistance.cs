/*
 * Measures how far this object has moved along x from its starting point each frame. It writes the
 * total and the change since the last frame into GlobalGameData, and adds that change to the boost
 * and no-hit distances while those states are active. Every so often it picks a new GamingState,
 * and the distance until the next pick depends on the state chosen. Nothing is updated during the
 * guide or while the car is dead.
 */
using UnityEngine;

public class RefreshDistance : MonoBehaviour {
	
	
	private float origX;
	
	private float LastChangeDistance = 0;
	
	private float ChangeStateDistance = 300;
	
	
	private bool firstTime = true;
	
	// Use this for initialization
	void Start () {
		
		
		origX = transform.position.x;
		GlobalGameData.DeltaDistance = 0;
		GlobalGameData.CurrentRunDistance = 0;
		Time.timeScale = 1;
		
		ChangeStateDistance = 300;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if( GlobalGameData.IsInGuide)
			return;
		
		
		if(GlobalGameData.CurrentCarObject.IsDead) {
			
			return;
		}
		
		float newCurRunDistance = transform.position.x - origX;
		GlobalGameData.DeltaDistance = newCurRunDistance - GlobalGameData.CurrentRunDistance;
		GlobalGameData.CurrentRunDistance = newCurRunDistance;
		
		if(GlobalGameData.CurrentCarObject.IsBoosting)
			GlobalGameData.ThisTimeBoostRunDistance += GlobalGameData.DeltaDistance;
		if(GlobalGameData.IsInNoHitState)
		GlobalGameData.ThisTimeNoHitRunDistance += GlobalGameData.DeltaDistance;
		
		// Distance is compared at ten times its world value. The first pick happens at 30 units
		// (300 scaled) and always chooses Normal. After that, LastChangeDistance moves forward by
		// the old threshold, so with 700 the next pick is at 1000 scaled, or 100 units.
		// Random.Range(1,8) with ints returns 1 to 7, never 8.
		if(GlobalGameData.CurrentRunDistance * 10 - LastChangeDistance >= ChangeStateDistance) {
			LastChangeDistance += ChangeStateDistance;
			
			if(firstTime) {
				
				firstTime = false;
				GlobalGameData.CurGamingState = GamingState.Normal;
				ChangeStateDistance = 700;
				return;
			}
			
			if(Random.Range(0,1.0f) < 0.5f) {
				
				GlobalGameData.CurGamingState = GamingState.Normal;
				ChangeStateDistance = 1500;
			}
			else  {
				
				GlobalGameData.CurGamingState = (GamingState)Random.Range(1,8);
				
				if(GlobalGameData.CurGamingState == GamingState.LuZhang)
				ChangeStateDistance = 400;
				else if(GlobalGameData.CurGamingState == GamingState.JingChe || GlobalGameData.CurGamingState == GamingState.JingCheSmart){
					
					ChangeStateDistance = 800;
				}
				else if(GlobalGameData.CurGamingState == GamingState.YunShi) {
					
					ChangeStateDistance = 60;
					
				}
				else if(GlobalGameData.CurGamingState == GamingState.Tank) {
					
					ChangeStateDistance = 500;
					
				}
				else 
					ChangeStateDistance = 1000;
				
			}
			
		}
		
	}
}

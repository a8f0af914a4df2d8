/*
 * Drives a UFO that flies at a fixed velocity until the player car is ahead of it in x. It then
 * steers toward the car plus Offset, with y ignored. Within 0.2 units it calls UFODestroy, lights
 * the fire emitter at the car and slows to just under the car's MinSpeedX. Farther away it calls
 * UFOAway and chases at OrigSpeedValue. A hit by a Bullet-tagged object counts an escape, returns
 * the UFO to the pool and clears GlobalGameData.CurFeiDie.
 */
using UnityEngine;

public class FeiDieControl : MonoBehaviour
{
				public Vector3	OrigSpeed = new Vector3 (0, 0, 0) ;
				public Vector3	Speed = new Vector3 (0, 0, 0) ;
				public float SpeedValue = 3 ;
				
				//while flying to PlayerCar , Offset is the Vector from UFOCarFollow to PlayerCar
				public Vector3 Offset = new Vector3(0,0,0);
				
				
				//INNER DATAS
				private Vector3 curOrigSpeed = new Vector3 (0, 0, 0) ;
				private Vector3 curSpeed = new Vector3 (0, 0, 0) ;
				private float curSpeedValue;
				private float OrigSpeedValue;
				
				//PARTICLE SYSTEM
				public ParticleEmitter CarOnUFOFire ;
				
				
				/// <summary>
				/// Re-arms a pooled UFO for reuse. Unlike Start, it floors the chase speed at 5
				/// instead of capping it at 6, and it plays no sound.
				/// </summary>
				public void ResetFeiDie(){
					//INNER DATAS RESET
					curOrigSpeed = OrigSpeed ;
					curSpeed = Speed ;
					curSpeedValue = SpeedValue ;
					curOrigSpeed = curSpeed ;
					CarOnUFOFire.emit = false ;
					
					GlobalGameData.CurFeiDie = gameObject ;
					// Division binds first. MinSpeedX 2 and MaxSpeedX 5 give 2 + 0.8 = 2.8, which
					// is under the 3.75 cap; it is then raised to 5, so OrigSpeedValue is 5.5.
					curSpeedValue = GlobalGameData.CurrentCarObject.MinSpeedX + 4 / GlobalGameData.CurrentCarObject.MaxSpeedX ;
					curSpeedValue = Mathf.Min (curSpeedValue, GlobalGameData.CurrentCarObject.MaxSpeedX * 0.75f) ;
					
					curSpeedValue = Mathf.Max (curSpeedValue, 5) ;
					
					OrigSpeedValue = curSpeedValue * 1.1f ;
					
				}
				
				void Start ()
				{
								//INNER DATAS RESET
								GlobalGameData.CurFeiDie = gameObject ;
								curOrigSpeed = OrigSpeed ;
								curSpeed = Speed ;
								curSpeedValue = SpeedValue ;
								curOrigSpeed = curSpeed ;
					
								curSpeedValue = GlobalGameData.CurrentCarObject.MinSpeedX + 4 / GlobalGameData.CurrentCarObject.MaxSpeedX ;
								curSpeedValue = Mathf.Min (curSpeedValue, GlobalGameData.CurrentCarObject.MaxSpeedX * 0.75f) ;
					
								// With the same car, 2.8 stays at 2.8 here, giving OrigSpeedValue
								// 3.08.
								curSpeedValue = Mathf.Min (curSpeedValue, 6) ;
								//飞碟吸力与飞碟飞行速度
								OrigSpeedValue = curSpeedValue * 1.1f ;

								//播放飞碟启动音效
								AudioManager.Instance.PlaySound ("UFOApr") ;

				}

				void Update ()
				{
								//SUCKING 
								if (GlobalGameData.CurrentCarObject != null && !GlobalGameData.CurrentCarObject.IsDead && GlobalGameData.CurrentCarObject.transform.position.x > this.transform.position.x) {
												//计算飞向小车的Speed
												Vector3 thisSpeed = GlobalGameData.CurrentCarObject.transform.position+Offset - this.transform.position ;
												thisSpeed.y = 0 ;
												if (thisSpeed.magnitude < 0.2f) {
																// MANIPULATE 
																GlobalGameData.CurrentCarObject.UFODestroy () ;
																CarOnUFOFire.emit = true ;
																CarOnUFOFire.transform.position = GlobalGameData.CurrentCarObject.transform.position ;

																//当小车被截获的时候，小车速度立刻降为MinSpeed
																curSpeedValue = GlobalGameData.CurrentCarObject.MinSpeedX - 0.5f ;
												} else {
																GlobalGameData.CurrentCarObject.UFOAway () ;
																curSpeedValue = OrigSpeedValue ;
																CarOnUFOFire.emit = false ;

												}

												// Only x and z are nonzero, since y was cleared. The
												// direction is recomputed each frame so the UFO
												// tracks the moving car.
												curSpeed = thisSpeed.normalized * curSpeedValue ; 
								} else {
										// FLYING FORWARD 
												curSpeed = curOrigSpeed ;
								}
				
				
								//MOVING AND LEAN
								this.transform.position += curSpeed * Time.deltaTime ;
								// Tilts about z by -6 degrees per unit of x speed.
								this.transform.eulerAngles = new Vector3 (this.transform.eulerAngles.x, this.transform.eulerAngles.y, -curSpeed.x * 6) ;
				
				}
				//UFO射击后被消灭时
				void OnCollisionEnter (Collision collision)
				{
			
								ContactPoint contact = collision.contacts [0] ;
								Collider otherObj = contact.otherCollider ;
								if (otherObj.gameObject.tag == "Bullet") {
												GlobalGameData.ThisTimeEscapeUFOCount ++ ;
												RecycleAllResources.Instance.RecycleInsResource (gameObject) ;
												GlobalGameData.CurFeiDie = null ;
								}
				
				}
}

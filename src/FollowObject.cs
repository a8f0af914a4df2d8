/*
 * Moves this object to a target's position plus Offset on each LateUpdate, optionally pinning y or
 * z and adding the target's y rotation. As a camera follower it first tracks the OpenCar animation
 * object while the real target is hidden. When the clip stops, it hides OpenCar, shows the target
 * at OpenCar's x and z with an x speed of 2, and follows the target. When CurrentFollow is null,
 * it drifts at the last measured PreSpeed.
 */
using UnityEngine;


//玩家有两辆车，当玩家第一次开车，玩家会经过一段开门过程，接下来就是直线行驶的带个过程
//每个Car,都绑定一个FollowObject，当FollowObject要从一辆车换到另外一辆车的时候，
//只需要把CurrentFollow替换成为相应的车即可。
//conclusion: 由FollowObject完成相关物体的公开，由CameraControl控制
public class FollowObject : MonoBehaviour
{

	
	  public Transform FollowTarget ;
				public Vector3 Offset ;
				public bool IsYFixed ;
				public float YFixedValue ;
				public bool IsZFixed ;
				public float ZFixedValue ;
				public float ZScaleValue = 0.1f ;
	public bool IsRotationYFollow;
				/// <summary>
				/// Starting rotation. IsRotationYFollow adds the target's y angle to it instead of
				/// replacing it.
				/// </summary>
				private Vector3 PreAngles ;
	public Vector3 PreSpeed ;


				public Animation OpenCar ;
				public Vector3 OpenSpeed = new Vector3 (1.0f, 0, 0) ;
				public bool IsOpening = true ;
				private bool IsPlayed ;
				public Transform CurrentFollow ;
				public bool IsUseForCamera ;
				public float MinDis = 1 ;
				void Start ()
				{
								PreAngles = transform.eulerAngles ;
								if (IsUseForCamera) {
												FollowTarget.gameObject.SetActiveRecursively (false) ;
												CurrentFollow = OpenCar.gameObject.transform ;
												Follow () ;
												DelayPlayOpening () ;
								} else {
												

												CurrentFollow = FollowTarget ;
								}
				}
		
				void DelayPlayOpening ()
				{
								OpenCar.Play () ;
								IsPlayed = true ;
				}
		
				void LateUpdate ()
				{
	
								if (IsUseForCamera && IsOpening) {
												if (!IsPlayed) {
																return ;
												}
												if (!OpenCar.isPlaying) {
																IsUseForCamera = false ;
																IsOpening = false ;
																OpenCar.gameObject.SetActiveRecursively (false) ;
																FollowTarget.gameObject.SetActiveRecursively (true) ;
																CarControl cc = FollowTarget.GetComponent ("CarControl") as CarControl ;
																cc.Speed = new Vector3 (2, 0, 0) ;
																FollowTarget.position = new Vector3 (OpenCar.gameObject.transform.position.x, 0, OpenCar.gameObject.transform.position.z) ;
																CurrentFollow = FollowTarget ;
												}
												
				
								}
								// PreSpeed comes from the last Follow, so the object keeps
								// coasting in the same direction after its target is gone.
								if (CurrentFollow == null) {
												transform.position += PreSpeed * Time.deltaTime ;
												return ;
								}

								Follow () ;
				}


    void Follow(){
	// The old position is kept so that PreSpeed can be measured as this frame's displacement
	// divided by deltaTime.
	Vector3 temp = transform.position;
								transform.position = CurrentFollow.position + Offset ;
								if (IsYFixed) {
												transform.position = new Vector3 (transform.position.x, YFixedValue, transform.position.z) ;
								}
		


								// Either branch drops Offset.z. An unpinned z becomes the target's
								// z times ZScaleValue, so 2 * 0.1 gives 0.2.
								if (IsZFixed) {
												transform.position = new Vector3 (transform.position.x, transform.position.y, ZFixedValue) ;
								} else {
												//make it follow smoothly
												transform.position = new Vector3 (transform.position.x, transform.position.y, CurrentFollow.position.z * ZScaleValue) ;
										
												
								}
				
								//Use for UFO
				
				PreSpeed = (transform.position - temp)/Time.deltaTime;
								if (IsRotationYFollow) {
												transform.eulerAngles = new Vector3 (PreAngles.x, PreAngles.y + CurrentFollow.eulerAngles.y, PreAngles.z) ;
								}
				
				
    }
				
}

/*
 * Shakes this object back and forth along x around the position it had when StartShake was called.
 * The shake goes ShakeDistance to each side, with 0.5 second eased tweens in iTween.
 */
using UnityEngine;

public class TitleTextShake : MonoBehaviour {

	
	private Vector3 origPos;
	
	public float ShakeDistance = 10;
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// The starting position is taken here, so if the object has moved since an earlier shake, the
	/// new one swings around where it is now.
	/// </summary>
	public void StartShake(bool LeftOrRight) {
		origPos = gameObject.transform.position;
		if(LeftOrRight)
		OnShakeLeft();
		else
		OnShakeRight();
		
		
	}
	
	
	void OnShakeRight() {
		
		// Each tween's oncomplete starts the opposite move, so the swing keeps going until
		// StopShake runs. StopShake halts the tweens but does not move the object back to origPos.
		iTween.MoveTo(gameObject, iTween.Hash("x",origPos.x - ShakeDistance, "time", 0.5f, "oncomplete", "OnShakeLeft", "completetarget", this.gameObject,
				"easetype", "easeInOutSine"));
		
	}
	
	void OnShakeLeft() {
		iTween.MoveTo(gameObject, iTween.Hash("x",origPos.x + ShakeDistance, "time", 0.5f, "oncomplete", "OnShakeRight", "completetarget", this.gameObject,
				"easetype", "easeInOutSine"));
	}
	
	public void StopShake() {
		
		iTween.Stop(this.gameObject);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

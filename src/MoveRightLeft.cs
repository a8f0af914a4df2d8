/*
 * Repeatedly moves an object from its starting local x to MoveDistance units left with a sine
 * ease, taking 1/Speed seconds (about 0.17 s at the default of 6). It then waits 0.5 s, jumps back
 * to the start and repeats.
 */
using UnityEngine;

public class MoveRightLeft : MonoBehaviour 
{
    // Use this for initialization

    private float OrigX;
    public float MoveDistance = 10.0f;
    public float Speed = 6.0f;

	private void Start () 
    {
        this.OrigX = this.transform.localPosition.x;
        this.OnMove1();
	}

    private void OnMove1()
    {
        // The return to OrigX is an instant snap; only the leftward move is tweened.
        this.transform.localPosition = new Vector3(this.OrigX, this.transform.localPosition.y, this.transform.localPosition.z);
        iTween.MoveTo(this.gameObject, iTween.Hash("x", this.OrigX - this.MoveDistance, "islocal", true, "easetype", iTween.EaseType.easeInOutSine, "time", 1.0f / this.Speed, "oncomplete", "OnMove2", "oncompletetarget", this.gameObject));
    }

    private void OnMove2()
    {
        this.Invoke("OnMove1", 0.5f);
    }
	
	// Update is called once per frame
	private void Update () 
    {
	
	}
}

/*
 * Bobs an object between OrigY + MoveDistance/2 and OrigY - MoveDistance/2 with a sine ease, each
 * leg lasting 1/Speed seconds. The two move methods start each other through iTween completion
 * callbacks, and the first leg goes upward.
 */
using UnityEngine;

public class MoveUpDown : MonoBehaviour 
{
    // Use this for initialization

    private float OrigY;
    public float MoveDistance = 10.0f;
    public float Speed = 6.0f;
    
    private void Start () 
    {
        this.OrigY = this.transform.localPosition.y;
        this.OnMoveBottom();
	}
    private void OnMoveTop()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("y", this.OrigY - this.MoveDistance/2.0f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine, "time", 1.0f / this.Speed, "oncomplete", "OnMoveBottom", "oncompletetarget", this.gameObject));
    }

    private void OnMoveBottom()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("y", this.OrigY + this.MoveDistance / 2.0f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine, "time", 1.0f / this.Speed, "oncomplete", "OnMoveTop", "oncompletetarget", this.gameObject));
    }
	
	// Update is called once per frame
	private void Update () 
    {
	
	}
}

/*
 * Pulses a mesh between two grey levels by chaining iTween colour tweens. Each tween's oncomplete
 * message goes to this GameObject and starts the opposite tween, so the loop runs until End sets
 * isEnd. End fades to ColorLow in 0.1 s, and Begin clears the flag and restarts the cycle.
 */
using UnityEngine;

public class AutoShine : MonoBehaviour {

    public GameObject mesh;
    public float ColorLow = 0.7f;
    public float ColorHigh = 1;
    public float ChangeTime = 0.5f;

    private bool isEnd;

	// Use this for initialization
	void Start () {
        OnColorOn();
	}

    void OnColorOn(){

        if (isEnd)
        {
            return;
        }

        iTween.ColorTo(mesh, iTween.Hash("r", ColorLow, "g", ColorLow, "b", ColorLow, "time", ChangeTime,"oncomplete", "OnColorOff", "oncompletetarget",gameObject));
    }

    void OnColorOff()
    {
        if (isEnd)
        {
            return;
        }
        iTween.ColorTo(mesh, iTween.Hash("r", ColorHigh, "g", ColorHigh, "b", ColorHigh, "time", ChangeTime, "oncomplete", "OnColorOn", "oncompletetarget", gameObject));    
    }
	
    public void End()
    {
        iTween.ColorTo(mesh, iTween.Hash("r", ColorLow, "g", ColorLow, "b", ColorLow, "time", 0.1f));       
        isEnd = true;
    }

    public void Begin()
    {
        isEnd = false;
        OnColorOn();
    }


}

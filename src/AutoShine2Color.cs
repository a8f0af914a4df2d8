/*
 * Ping-pongs a mesh between the RGB channels of two chosen colours; alpha is not tweened.
 * OnColorOn and OnColorOff start each other through iTween oncomplete messages sent to this
 * GameObject. Setting isEnd stops the chain once the running tween finishes, and Begin must clear
 * it before restarting.
 */
using UnityEngine;

public class AutoShine2Color : MonoBehaviour {

    public GameObject mesh;
    public Color ColorLow;
    public Color ColorHigh;
    public float ChangeTime = 0.5f;

    private bool isEnd;

    // Use this for initialization
    void Start()
    {
        OnColorOn();
    }

    void OnColorOn()
    {
        if (isEnd)
        {
            return;
        }
        iTween.ColorTo(mesh, iTween.Hash("r", ColorLow.r, "g", ColorLow.g, "b", ColorLow.b, "time", ChangeTime, "oncomplete", "OnColorOff", "oncompletetarget", gameObject));
    }

    void OnColorOff()
    {
        if (isEnd)
        {
            return;
        }
        iTween.ColorTo(mesh, iTween.Hash("r", ColorHigh.r, "g", ColorHigh.g, "b", ColorHigh.b, "time", ChangeTime, "oncomplete", "OnColorOn", "oncompletetarget", gameObject));
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void End()
    {
        iTween.ColorTo(mesh, iTween.Hash("r", ColorLow.r, "g", ColorLow.g, "b", ColorLow.b, "time", 0.1f));
        // The flag is set after the final tween starts; a pending oncomplete from the previous
        // tween then sees isEnd and returns.
        isEnd = true;
    }

    public void Begin()
    {
        isEnd = false;
        OnColorOn();
    }
}

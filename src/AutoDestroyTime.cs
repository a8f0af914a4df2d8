using UnityEngine;

public class AutoDestroyTime : MonoBehaviour {

    public float LastTime = 2;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        // Counts down by real frame time; at 2 seconds and 60 fps this is about 120 frames.
        LastTime -= Time.deltaTime;
        if (LastTime <= 0)
        {
            Destroy(gameObject);
        }
	}
}

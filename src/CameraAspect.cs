using UnityEngine;

public class CameraAspect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		Camera camera = GetComponent<Camera>();
		// Width over height is fixed at 2:3, whatever the device screen is.
		camera.aspect = 0.6666667f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

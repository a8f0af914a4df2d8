using UnityEngine;

public class AutoDestroy : MonoBehaviour {

    private Camera mainCamera;
    public int DestroyDistance = 5;

	// Use this for initialization
	void Start () {
        mainCamera = Camera.main;
	}
	
	// Update is called once per frame
	void Update () {
        // With no enabled main camera there is no reference point, so the object removes itself at
        // once.
        if (mainCamera == null || (!mainCamera.enabled))
        {
            Destroy(gameObject);
            return;
        }

        // Destroyed once it is more than DestroyDistance units behind the camera on x; with the
        // default 5 and camera at x=20, anything below x=15 goes.
        if (transform.position.x < mainCamera.transform.position.x - DestroyDistance)
        {
            Destroy(gameObject);
        }
	}
}

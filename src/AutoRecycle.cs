/*
 * Returns sparks, hit effects, listed car types and explosions to the shared recycler. This
 * happens once the main camera is missing or disabled, or once the camera has passed the object by
 * more than RecycleDistance units along x. Objects are chosen by substrings of their GameObject
 * name. ResetExplodeCar puts the ExplodeCar child back at its local origin with no rotation.
 */
using UnityEngine;

public class AutoRecycle : MonoBehaviour {

    private Camera mainCamera;
    public GameObject ExplodeCar;
    public int RecycleDistance = 5;

    // Use this for initialization
    void Start()
    {
        mainCamera = Camera.main;
    }
	
	public void ResetExplodeCar() {
		if(ExplodeCar != null) {
			ExplodeCar.transform.localPosition = new Vector3(0,0,0);
			ExplodeCar.transform.localRotation = Quaternion.identity;
		}
	}
	
	// Update is called once per frame
	void Update () {
        // Example: with the camera at x 20 and RecycleDistance 5, any object left of x 15
        // qualifies.
        if (mainCamera == null || (!mainCamera.enabled) ||
            transform.position.x < mainCamera.transform.position.x - RecycleDistance)
        {
            if (gameObject.name.Contains("Sparks") || gameObject.name.Contains("HitEffect"))
            {
                RecycleAllResources.Instance.RecycleInsResource(this.gameObject);
            }

            if (gameObject.active)
            {
                // Only names containing one of these car prefixes are recycled here; other active
                // objects are left alone unless they match the "Explode_" check below.
                if (gameObject.name.Contains("Car_EnemyTank") ||
                    gameObject.name.Contains("Car_Bus") ||
                    gameObject.name.Contains("Car_HuoChe") ||
                    gameObject.name.Contains("Car_YunChaoChe") ||
                    gameObject.name.Contains("Car_ShiXiChe") ||
                    gameObject.name.Contains("Car_Normal") ||
                    gameObject.name.Contains("Car_MianBaoChe") ||
                    gameObject.name.Contains("Car_KaChe") ||
                    gameObject.name.Contains("Car_JingChe"))
                {
                    RecycleAllResources.Instance.RecycleInsResource(gameObject);

                }
            }

            if (gameObject.active && gameObject.name.Contains("Explode_"))
            {
                RecycleAllResources.Instance.RecycleInsResource(gameObject);
            }
        }
    }
}

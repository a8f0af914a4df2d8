using UnityEngine;

public class AutoRecycleByTime : MonoBehaviour {

    public float DestroyTime = 2;
    private float reducetime;

    // Use this for initialization
    void Start()
    {
        // Copied at Start so the inspector value can restart the countdown after each recycle.
        reducetime = DestroyTime;
    }

    // Update is called once per frame
    void Update()
    {
        reducetime -= Time.deltaTime;
        if (reducetime <= 0)
        {
                RecycleAllResources.Instance.RecycleInsResource(this.gameObject);
            // Reset after recycling so the same instance waits a full DestroyTime again once it is
            // reused.
            reducetime = DestroyTime;

        }
    }
}

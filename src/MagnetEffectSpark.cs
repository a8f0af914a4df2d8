using UnityEngine;

/// <summary>
/// Removes itself once accumulated frame time passes 2 seconds.
/// </summary>
public class MagnetEffectSpark : MonoBehaviour {
    // Use this for initialization
    private float lastTime=0;
    private void Start() {
    }

    // Update is called once per frame
    private void Update() {
        lastTime += Time.deltaTime;
        if (lastTime > 2.0f) {
            Destroy(this.gameObject);
        }
    }

    
}

/*
 * Shrinks the object every frame while drifting it along Direction, then destroys it.
 */
using UnityEngine;

public class QuanScale : MonoBehaviour {

    /// <summary>
    /// 缩小的方向
    /// </summary>
    public Vector3 Direction;
	
	private void Update () {
        // Example: a starting scale of 1 reaches zero after 0.125 seconds.
        transform.localScale -= new Vector3(1f, 1f, 1f) * 8f * Time.deltaTime;
        transform.localPosition += Direction * Time.deltaTime;
        if(transform.localScale.x <= 0 || transform.localScale.y <= 0 || transform.localScale.z <= 0)
        {
            Destroy(gameObject);
        }
	}

}

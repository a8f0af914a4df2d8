using UnityEngine;
public class AutoRotate : MonoBehaviour
{
	public float RotateSpeed = 10;
	
	// Update is called once per frame
	void Update () 
	{
		// Spins about the local Z axis at RotateSpeed degrees per second, independent of frame
		// rate.
		gameObject.transform.Rotate(new Vector3(0, 0, 1), RotateSpeed*Time.deltaTime);
	}
}

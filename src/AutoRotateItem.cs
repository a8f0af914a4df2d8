using UnityEngine;

public class AutoRotateItem : MonoBehaviour
{
	public float RotateSpeed = 10;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Spins about the local Y axis at RotateSpeed degrees per second, independent of frame
		// rate.
		gameObject.transform.Rotate(new Vector3(0, 1, 0), RotateSpeed*Time.deltaTime);
	}
}

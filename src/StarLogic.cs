using UnityEngine;

public class StarLogic : MonoBehaviour {
	
	/// <summary>
	/// Star sprites for upgrade levels, assigned in the inspector.
	/// </summary>
	public PackedSprite[] UpgradeStars;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

/// <summary>
/// Holds references to an upgrade button's background and label.
/// </summary>
public class UpgradeBtnLogic : MonoBehaviour {
	
	public PackedSprite UpgradeBuyBG;
	public SpriteText UpgradeBuyText;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

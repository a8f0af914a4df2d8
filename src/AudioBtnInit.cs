/*
 * Hides its renderer at start, then after 0.2 seconds loads IsAudioOn from PlayerPrefs (1 if no
 * value is saved). It sets the radio button to state 0 for on and 1 otherwise, and shows the
 * renderer again.
 */
using UnityEngine;

public class AudioBtnInit : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		GetComponent<Renderer>().enabled = false;
	}
	
	void Awake() {
		
		Invoke("LaterSetState",0.2f);
		
		
	}
	
	void LaterSetState() {
		
		UIRadioBtn uibb = GetComponent<UIRadioBtn>();
		
		GlobalGameData.IsAudioOn = (PlayerPrefs.GetInt("IsAudioOn", 1));
		
		if(GlobalGameData.IsAudioOn == 1)
		uibb.SetState(0);
		else
		uibb.SetState(1);
		GetComponent<Renderer>().enabled = true;
		
	}
}

/*
 * Hides the music toggle, then 0.2 seconds after Awake sets its radio state from the stored mute
 * flag (1 selects state 1) and shows it again.
 */
using UnityEngine;

public class MusicBtnInit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Renderer>().enabled = false;
	}
	
	void Awake(){
		Invoke("LaterSetState",0.2f);
	}
	
	void LaterSetState(){
		UIRadioBtn MusicBtn = GetComponent<UIRadioBtn>();

		GlobalGameData.IsMuteAudioBG = PlayerPrefs.GetInt("IsMuteAudioBG",0);
		if(GlobalGameData.IsMuteAudioBG == 1){
			MusicBtn.SetState(1);
		}
		else{
			MusicBtn.SetState(0);
		}
		
		GetComponent<Renderer>().enabled = true;
	}
}

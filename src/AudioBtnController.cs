/*
 * Toggles two saved sound flags, background music and other audio. Each one flips between 0 and 1,
 * is written to PlayerPrefs under its own key, and is passed on to AudioManager to refresh. After
 * either flip, the same rule sets the master listener volume. Start forces the volume to 1
 * whatever the saved flags are.
 */
using UnityEngine;

public class AudioBtnController : MonoBehaviour {
	
	public UIRadioBtn MusicRadioBtn;
	
	public UIRadioBtn AudioRadioBtn;
	
	public AudioManager TheAudioManager;
	
	public Transform AudioParent;
	
	public bool isSetActive = true;
	// Use this for initialization
	void Start () {
		
		AudioListener.volume = 1;
		
		
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void  OnMusicBtn() {
		
		if(GlobalGameData.IsMuteAudioBG == 0)
		{
			GlobalGameData.IsMuteAudioBG = 1;
		}
		else
		{
			GlobalGameData.IsMuteAudioBG = 0;
		}
		
		PlayerPrefs.SetInt("IsMuteAudioBG", GlobalGameData.IsMuteAudioBG);
		
		TheAudioManager.RefreshMusicState();
		
		// The listener is silenced only when IsAudioOn is 0 and IsMuteAudioBG is 1 at the same
		// time; every other pair of values gives full volume. OnAudioBtn repeats this check so
		// that both buttons agree.
		if(GlobalGameData.IsAudioOn == 0 && GlobalGameData.IsMuteAudioBG == 1)
		AudioListener.volume = 0;
		else
		AudioListener.volume = 1;
	}
	
	void OnAudioBtn() {
		
		if(GlobalGameData.IsAudioOn == 0)
		{
			GlobalGameData.IsAudioOn = 1;
		}
		else
		{
			GlobalGameData.IsAudioOn = 0;
		}
		
		PlayerPrefs.SetInt("IsAudioOn", GlobalGameData.IsAudioOn);
		
		TheAudioManager.RefreshAudioState();
		
		
		if(GlobalGameData.IsAudioOn == 0 && GlobalGameData.IsMuteAudioBG == 1)
		AudioListener.volume = 0;
		else
		AudioListener.volume = 1;
			
	}
	
}

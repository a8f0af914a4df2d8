/*
 * Picks one background music object at random, restores the sound and music switches from
 * PlayerPrefs, and applies them to the child AudioSources, the current background source and the
 * two radio buttons. Other scripts reach it through the static Instance, which is set in Start,
 * and play, stop or fetch effects by child name.
 */
using UnityEngine;
public class AudioManager : MonoBehaviour
{
	#region "AUDIO"

	public static AudioManager Instance = null;
	
	public GameObject[] BGs;
	public UIRadioBtn MusicRadioBtn;
	public UIRadioBtn AudioRadioBtn;
	
	private AudioSource CurBG;
	#endregion
	
	void Start ()
	{
		AudioManager.Instance = this;
		
		if(BGs.Length > 0)
		{
			for(int count = 0; count < BGs.Length; count++)
			{
				BGs[count].SetActiveRecursively(false);
			}
			
			// Random.Range with int bounds excludes the upper bound, so with three entries n is 0,
			// 1 or 2; the loop above leaves every other entry inactive.
			int n = Random.Range(0, BGs.Length);
			BGs[n].SetActiveRecursively(true);
			CurBG = BGs[n].GetComponent<AudioSource>();
		}
		
		GlobalGameData.IsAudioOn = PlayerPrefs.GetInt("IsAudioOn", 1); //1 is on, 0 os off
		GlobalGameData.IsMuteAudioBG = PlayerPrefs.GetInt("IsMuteAudioBG", 0); //1 is on, 0 os off
		
		RefreshAudioState();
		// Because the music refresh runs after the sound refresh, the music setting decides the
		// final volume of the chosen background source if that source is also a child of this
		// object.
		RefreshMusicState();
		
		if(GlobalGameData.IsAudioOn == 0 && GlobalGameData.IsMuteAudioBG == 1)
		{
			AudioListener.volume = 0f;
		}
		else
		{
			AudioListener.volume = 1f;
		}
		
	}
	
	public void RefreshAudioState()
	{
		if(GlobalGameData.IsAudioOn == 1)
		{
			AudioRadioBtn.SetState(0);
			for(int count = 0; count < transform.GetChildCount(); count++)
			{
				AudioSource source = transform.GetChild(count).GetComponent<AudioSource>();
				source.volume = 1F;
			}
		}
		else
		{
			AudioRadioBtn.SetState(1);
			for(int count = 0; count < transform.GetChildCount(); count++)
			{
				AudioSource source = transform.GetChild(count).GetComponent<AudioSource>();
				source.volume = 0F;
			}
		}
	}
	
	public void RefreshMusicState()
	{
		if(GlobalGameData.IsMuteAudioBG == 1)
		{
			MusicRadioBtn.SetState(1);
			if(CurBG != null) CurBG.volume = 0f;
		}
		else
		{
			MusicRadioBtn.SetState(0);
			if(CurBG != null) CurBG.volume = 1f;
		}
	}
		
	public void PlaySound(string name)
	{
		// FindChild looks up a direct child by name, and that child must carry an AudioSource; an
		// inactive or disabled source is left alone.
		AudioSource source = transform.FindChild(name).GetComponent<AudioSource>();
		if(source.isActiveAndEnabled)
		{
			source.Play();
		}
	}
	
	public void StopSound(string name)
	{
		AudioSource source = transform.FindChild(name).GetComponent<AudioSource>();
		if(source.isActiveAndEnabled)
		{
			source.Stop();
		}
	}
	
	public AudioSource GetSound(string name)
	{
		return transform.FindChild(name).GetComponent<AudioSource>();
	}
}

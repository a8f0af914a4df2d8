/*
 * Counts a SpriteText number from one value toward another, one step every 0.05 seconds, with a
 * sound playing until it lands. SetUpCount starts a run. If HideWhenDone was called before the
 * target is reached, Update slides AddCoin and TotalCoin away after the given delay once the
 * target is reached.
 */
using UnityEngine;

public class CoinTextChange : MonoBehaviour {

	private int CurCount;
	private int TargetCount = 100;
	
	private int curGoCount;

	private float updateTime = 0.05f;
	
	public SpriteText mSpriteText;
	
	private bool isEffect;
	
	private bool IsHideWnehDone;
	
	private float HideTime;
	
	public GameObject AddCoin;
	public GameObject TotalCoin;
	
	// Use this for initialization
	void Start () {
		
		mSpriteText = GetComponent<SpriteText>();
		
		curGoCount = CurCount;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!isEffect)
			return;
		
		if(curGoCount != TargetCount){

			updateTime -= Time.deltaTime;
			if(updateTime <= 0){
				// Adding the interval back keeps leftover time, but only one step runs per frame.
				updateTime += 0.05f;
				UpdateText();
			}
		}
		else{
			isEffect = false;
			
			print("EndGetCoin");
			AudioManager.Instance.StopSound("EndGetCoin");
			
			if(IsHideWnehDone)
				Invoke("LaterHide",HideTime);
		}
	}
	
	void LaterHide(){
		
		if(AddCoin != null){
			iTween.MoveTo(AddCoin, iTween.Hash("x",100, "islocal", true, "time",0.5f));
			iTween.MoveTo(TotalCoin, iTween.Hash("y",5.5f, "islocal", true, "time",0.5f));
		}
	}
	
	void UpdateText(){
		
		int offset = TargetCount - curGoCount;
		if(offset > 0){
			// The step grows by 6 for every 40 still remaining and is clamped so it never
			// overshoots. With 100 left the step is 6*(1+2)=18; with 20 left it is 6; counting
			// down with -50 left it is -12. Landing exactly on TargetCount lets Update end the
			// effect.
			offset = Mathf.Min((6 * (1 + Mathf.Abs(offset/40))), offset);
		}
		else{
			offset = Mathf.Max((-6 * (1 + Mathf.Abs(offset/40))), offset);
		}
		
		curGoCount += offset;
		
		mSpriteText.Text = curGoCount.ToString();
	}
	
	public void SetUpCount(int curCount, int targetCount){
		
		// Equal values start nothing: no sound, and no hide.
		if(curCount == targetCount)
			return;
		
		print("SetUpCount");
		CurCount = curCount;
		TargetCount = targetCount;
		
		curGoCount = CurCount;
		
		isEffect = true;
		
		AudioManager.Instance.PlaySound("EndGetCoin");
	}
	
	public void HideWhenDone(float time){
		IsHideWnehDone = true;
		HideTime = time;
	}
	
	public void ShakeCoinText(){
		GetComponent<Animation>().Play();
	}
}

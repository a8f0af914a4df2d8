/*
 * Runs the end-of-run screen. Each time it is enabled it counts a death. In non-English builds, on
 * the 3rd, 8th and 15th death it may show the more-games dialog first. Otherwise it fades the
 * black mask, fills the distance and coin labels, and schedules ShowAddCoin, SetCoinText and
 * CheckTask with Invoke. CheckTask shows any task payout, then SetButtonReady enables the buttons.
 * Button handlers store a scene name in NextLoad, fade the mask in and fade the audio out, and
 * OnMaskShowAndLoad then loads that scene.
 */
using UnityEngine;

public class EndMenuControl : MonoBehaviour {

	/// <summary>
	/// When true, each replay spends one of GlobalGameData.lifeCurrent and saves the new count.
	/// </summary>
	public bool isNeedAP = false;
	
	public GameObject BlackMask;
	
	public SpriteText CurDistanceText;
	public SpriteText BestDistanceText;
	public CoinTextChange TotalCoinText;
	public CoinTextChange ThisTimeCoinText;
	public GameObject AddCoin;

	public CoinTextChange totalCoinTextGold;
	public CoinTextChange thisTimeCoinTextGold;
	public GameObject addCoinGold;
	
	public GameObject StoreHint;
	
	public TaskManager TaskMan;
	
	/// <summary>
	/// Gates OnPlayAgain, OnMainMenu and OnStore. It is cleared in OnEnable and set only by
	/// SetButtonReady.
	/// </summary>
	private bool ButtonReady = false;
	public GameObject AgainBtn;
	public GameObject ShopBtn;
	
	public GameObject HideTaskMask;
	
	public GameObject PromptRateDlg;
	
	public GameObject AudioBG;
	
	public GameObject[] LoadingPages;
	public GameObject LoadingText;
	
	public GameObject MoreGameDlg;
	
	private bool isShowingMoreGame = false;
	
	private int CurTaskIndex;
	private int TaskRawardsCoin;
	/// <summary>
	/// Totals captured in CheckTask. The task steps treat anything above these as the task reward.
	/// </summary>
	private int TaskBeforeCoin;
	private int taskBeforeCoinGold;
	/// <summary>
	/// Name of the scene loaded once the black mask reaches full opacity.
	/// </summary>
	private string NextLoad;
	
	// Use this for initialization
	void Start () {
		GameUIManager.instance.PauseObj.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update () {
		
		// Escape acts like the store button, and like it does nothing until the buttons are ready.
		if(Input.GetKeyDown(KeyCode.Escape)){
			OnStore();
		}
		
		// This runs every frame, so Again stays hidden even after SetButtonReady shows it, and
		// Shop is centred at x 0.
		if(isNeedAP && GlobalGameData.lifeCurrent == 0){
			AgainBtn.SetActiveRecursively(false);
			ShopBtn.transform.position = new Vector3(0,ShopBtn.transform.position.y,ShopBtn.transform.position.z);
		}
	}
	
	void OnRateYes(){
		Application.OpenURL(GlobalGameData.ThisGameURL);
		HideRate();
	}
	void OnRateNo(){
		HideRate();
	}
	
	void HideRate(){
	}
	
	void OnRateHide(){
		
	}
	
	void OnEnable(){
		
		// Each enable counts one death. OnMoreGameDlgHide calls OnEnable again, so a dialog shown
		// at death 3 leaves the count at 4 when the normal screen appears.
		GlobalGameData.DeadTime ++;
		if(!GlobalGameData.IsEnglishVersion){

			if(GlobalGameData.DeadTime == 3 || GlobalGameData.DeadTime == 8 || GlobalGameData.DeadTime == 15){
				SDK.HideMoGoAD();
				// The stored allowance starts at 3, so the dialog appears at most three times in
				// total. Returning here skips all of the end screen setup until the dialog closes.
				int usTime = PlayerPrefs.GetInt("UsAdShowTime",3);
				if(usTime > 0){
					usTime --;
					PlayerPrefs.SetInt("UsAdShowTime",usTime);
					BlackMask.GetComponent<Renderer>().enabled = true;
					ShowMoreGame();
					return;
				}
			}
		}
		
		TaskMan.gameObject.SetActiveRecursively(true);
		iTween.MoveTo(TaskMan.gameObject, iTween.Hash("y", -9, "time", 0.1f));
		
		BlackMask.GetComponent<Renderer>().enabled = true;
		// The mask fades from opaque to clear over one second, then OnMaskHide turns its renderer
		// off.
		iTween.ColorTo(BlackMask, iTween.Hash("a", 0, "time", 1, "oncomplete","OnMaskHide", "oncompletetarget", gameObject));
		
		print(GlobalGameData.CurrentRunDistance + ":" + GlobalGameData.BestRunDistance);
		// Distance is shown times ten and truncated: 12.37 shows as 123.
		CurDistanceText.Text = ((int)(GlobalGameData.CurrentRunDistance*10)).ToString();
		BestDistanceText.text = ((int)(GlobalGameData.BestRunDistance*10)).ToString();
		
		// Totals are re-read from PlayerPrefs. Subtracting this run's coins shows the pre-run
		// amount, which SetCoinText then counts up from.
		GlobalGameData.TotalCoin = PlayerPrefs.GetInt("TotalCoin",0);
		GlobalGameData.TotalGoldCoin = PlayerPrefs.GetInt("TotalGoldCoin",0);
		
		TotalCoinText.GetComponent<SpriteText>().text = (GlobalGameData.TotalCoin - GlobalGameData.ThisTimeCoin).ToString();
		ThisTimeCoinText.GetComponent<SpriteText>().Text = GlobalGameData.ThisTimeCoin.ToString();
		
		totalCoinTextGold.GetComponent<SpriteText>().text = (GlobalGameData.TotalGoldCoin - GlobalGameData.thisTimeCoinGold).ToString();
		thisTimeCoinTextGold.GetComponent<SpriteText>().Text = GlobalGameData.thisTimeCoinGold.ToString();
		
		// The store hint appears only when the silver total is 500 or more.
		if(GlobalGameData.TotalCoin >= 500){
			StoreHint.SetActiveRecursively(true);
		}
		else{
			StoreHint.SetActiveRecursively(false);
		}
		
		// Coin labels slide in at 0.5 seconds and start counting at 1.0 seconds.
		Invoke("ShowAddCoin",0.5f);
		Invoke("SetCoinText",1.0f);
		
		float checkTime= 0.0f; 
		// CheckTask runs one second before checkTime: at 2.0 seconds for over 10000 run coins, at
		// 1.8 seconds for over 1000, and at 1.5 seconds otherwise.
		if(GlobalGameData.ThisTimeCoin > 10000) checkTime = 3f;
		else if(GlobalGameData.ThisTimeCoin > 1000) checkTime = 2.8f;
		else checkTime = 2.5f;
		
		Invoke("CheckTask",checkTime-1.0f);
		
		ButtonReady = false;
		// Both buttons are hidden and inactive, and presses are ignored, until SetButtonReady
		// runs.
		AgainBtn.GetComponent<Renderer>().enabled = false;
		AgainBtn.active = false;
		
		ShopBtn.GetComponent<Renderer>().enabled = false;
		ShopBtn.active = false;
		
		AudioFadeOutHalf();
	}
	
	void CheckTask(){
		
		TaskRawardsCoin = 0;
		// A positive return is used as extra delay before the task coin steps and the buttons.
		// Zero or less readies the buttons at once.
		float TaskOffset = TaskMan.CheckTask();
		if(TaskOffset>0){
						
			HideTaskMask.SetActiveRecursively(true);
			HideTaskMask.transform.localPosition = new Vector3(0.0f,0.0f,-3.0f);
			iTween.ColorFrom(HideTaskMask, iTween.Hash("a", 0.0f));
			iTween.ColorTo(HideTaskMask, iTween.Hash("a", 0.7f, "time", 0.3f));

			// Both labels show TaskRawardsCoin, which was set to 0 just above.
			ThisTimeCoinText.GetComponent<SpriteText>().Text = TaskRawardsCoin.ToString();
			thisTimeCoinTextGold.GetComponent<SpriteText>().Text = TaskRawardsCoin.ToString();
			
			// These are the totals before any task payout. If the totals have not grown by the
			// time the later steps run, those steps do nothing.
			TaskBeforeCoin = GlobalGameData.TotalCoin;
			taskBeforeCoinGold = GlobalGameData.TotalGoldCoin;
			
			// The slide-in and the buttons come at 0.5 seconds plus the delay, and the count-up
			// one second later.
			Invoke("ShowTaskAddCoin", 0.5f+TaskOffset);
			Invoke("UpdateTaskCoinText", 1.5f+TaskOffset);
			
			Invoke("SetButtonReady", 0.5f+TaskOffset);
		}
		else{
			SetButtonReady();
		}
	}
	
	void SetButtonReady(){

		// IsADShowed is global, so the interstitial appears only once until something clears the
		// flag.
		if(!GlobalGameData.IsADShowed){
			SDK.ShowInterstitial();
			GlobalGameData.IsADShowed=true;
		}
		
		HideTaskMask.SetActiveRecursively(false);
		
		// While a car is being tried, only the shop button appears.
		if(GlobalGameData.IsTryingCar){
			AgainBtn.SetActiveRecursively(false);
		}
		else{
			AgainBtn.GetComponent<Renderer>().enabled = true;
			AgainBtn.active = true;
			float oldPosY = AgainBtn.transform.position.y;
			// Each button drops from 10 units above its place and fades in over one second.
			iTween.MoveFrom(AgainBtn, iTween.Hash("y", oldPosY + 10.0f));
			iTween.MoveTo(AgainBtn, iTween.Hash("y", oldPosY, "time", 1));
			iTween.ColorFrom(AgainBtn, iTween.Hash("a", 0));
			iTween.ColorTo(AgainBtn, iTween.Hash("a", 1, "time", 1));
		}
				
		ShopBtn.GetComponent<Renderer>().enabled = true;
		ShopBtn.active = true;
		
		ButtonReady = true;
		
		float oldPosY0 = ShopBtn.transform.position.y;
		iTween.MoveFrom(ShopBtn, iTween.Hash("y", oldPosY0 + 10.0f));
		iTween.MoveTo(ShopBtn, iTween.Hash("y", oldPosY0, "time", 1));
		iTween.ColorFrom(ShopBtn, iTween.Hash("a", 0));
		iTween.ColorTo(ShopBtn, iTween.Hash("a", 1, "time", 1));
	}
	
	void ShowAddCoin(){
		// Silver and gold are handled separately. Each total slides up and its add label slides in
		// only when that currency, or the task reward, is positive.
		if(GlobalGameData.ThisTimeCoin >0 || TaskRawardsCoin>0){
			iTween.MoveTo(TotalCoinText.gameObject, iTween.Hash("y",8, "islocal", true, "time",0.5f));
			iTween.MoveTo(AddCoin, iTween.Hash("x",0, "islocal", true, "time",0.5f));
		}
		if(GlobalGameData.thisTimeCoinGold >0 || TaskRawardsCoin>0){
			Debug.LogWarning ("Add glod coin");
			iTween.MoveTo(totalCoinTextGold.gameObject, iTween.Hash("y",6, "islocal", true, "time",0.5f));
			iTween.MoveTo(addCoinGold, iTween.Hash("x",0, "islocal", true, "time",0.5f));
		}
	}
	/// <summary>
	/// The current-run count-up has priority; task rewards are counted up here only when this run
	/// earned no coins. The run's gold coins are counted up on their own total.
	/// </summary>
	void SetCoinText(){
		if(GlobalGameData.ThisTimeCoin >0){
			TotalCoinText.SetUpCount(GlobalGameData.TotalCoin - GlobalGameData.ThisTimeCoin, GlobalGameData.TotalCoin);
			// The per-run label counts down to 0 while the total counts up to the saved value. The
			// label then hides 0.2 seconds after it finishes.
			ThisTimeCoinText.SetUpCount(GlobalGameData.ThisTimeCoin, 0);
			
			ThisTimeCoinText.HideWhenDone(0.2f);
		}
		else if(TaskRawardsCoin>0){
			TotalCoinText.SetUpCount(GlobalGameData.TotalCoin - TaskRawardsCoin, GlobalGameData.TotalCoin);
			ThisTimeCoinText.SetUpCount(TaskRawardsCoin, 0);
			
			ThisTimeCoinText.HideWhenDone(0.2f);
		}
		if(GlobalGameData.thisTimeCoinGold >0){
			totalCoinTextGold.SetUpCount(GlobalGameData.TotalGoldCoin - GlobalGameData.thisTimeCoinGold, GlobalGameData.TotalGoldCoin);
			thisTimeCoinTextGold.SetUpCount(GlobalGameData.thisTimeCoinGold, 0);
			
			thisTimeCoinTextGold.HideWhenDone(0.2f);
		}

	}
	
	void ShowTaskAddCoin(){
		if(GlobalGameData.TotalCoin - TaskBeforeCoin > 0){
			ThisTimeCoinText.mSpriteText.Text = (GlobalGameData.TotalCoin-TaskBeforeCoin).ToString();
			
			iTween.MoveTo(TotalCoinText.gameObject, iTween.Hash("y",8, "islocal", true, "time",0.5f));
			iTween.MoveTo(AddCoin, iTween.Hash("x",0, "islocal", true, "time",0.5f));
		}
		
		if(GlobalGameData.TotalGoldCoin - taskBeforeCoinGold > 0){
			thisTimeCoinTextGold.mSpriteText.Text = (GlobalGameData.TotalGoldCoin-taskBeforeCoinGold).ToString();
			
			iTween.MoveTo(totalCoinTextGold.gameObject, iTween.Hash("y",6, "islocal", true, "time",0.5f));
			iTween.MoveTo(addCoinGold, iTween.Hash("x",0, "islocal", true, "time",0.5f));
		}
	}
	
	void UpdateTaskCoinText(){
		
		if(GlobalGameData.TotalCoin - TaskBeforeCoin > 0){
			// This follows the same pattern as SetCoinText, but the gain is measured against the
			// totals captured in CheckTask.
			ThisTimeCoinText.SetUpCount(GlobalGameData.TotalCoin-TaskBeforeCoin, 0);
			ThisTimeCoinText.HideWhenDone(0.2f);
			
			TotalCoinText.SetUpCount(TaskBeforeCoin, GlobalGameData.TotalCoin);
		}
		if(GlobalGameData.TotalGoldCoin - taskBeforeCoinGold > 0){
			thisTimeCoinTextGold.SetUpCount(GlobalGameData.TotalGoldCoin-taskBeforeCoinGold, 0);
			thisTimeCoinTextGold.HideWhenDone(0.2f);
			
			totalCoinTextGold.SetUpCount(taskBeforeCoinGold, GlobalGameData.TotalGoldCoin);
		}
	}

	
	void OnMaskHide(){
		BlackMask.GetComponent<Renderer>().enabled = false;
	}
	
	void OnMaskShowAndLoad(){
		
		// For the store scene, a random loading page and the loading text are shown first. Integer
		// Random.Range never returns Length, but LoadingPages must not be empty.
		if(NextLoad == "Store"){
			SDK.HideMoGoAD();
			//Show loading screen

			LoadingPages[Random.Range(0,LoadingPages.Length)].SetActiveRecursively(true);
			LoadingText.SetActiveRecursively(true);
		}
		
		Application.LoadLevel(NextLoad);
	}
	
	void OnPlayAgain(){
		
		if(!ButtonReady)
			return;
		
		if(isNeedAP){
			// With isNeedAP set, a replay needs and spends one stored life. With no lives left the
			// press is ignored.
			if(GlobalGameData.lifeCurrent < 1){
				return;
			}
			
			GlobalGameData.lifeCurrent --;
			PlayerPrefs.SetInt("LifeCurrent",GlobalGameData.lifeCurrent);
		}
		
		AudioManager.Instance.PlaySound("ButtonClick");
		
		NextLoad = "Game";
		
		BlackMask.GetComponent<Renderer>().enabled = true;
		// The scene loads only when the mask reaches full opacity, through OnMaskShowAndLoad.
		iTween.ColorTo(BlackMask, iTween.Hash("a", 1, "time", 1, "oncomplete","OnMaskShowAndLoad", "oncompletetarget", gameObject));
		
		AudioFadeOut();
	}
	
	void OnMainMenu(){
		if(!ButtonReady)
			return;
		
		AudioManager.Instance.PlaySound("ButtonClick");
		
		// This and OnStore both load the store scene; they differ only in IsGoToStore.
		GlobalGameData.IsGoToStore = false;
		NextLoad = "Store";
		
		BlackMask.GetComponent<Renderer>().enabled = true;
		iTween.ColorTo(BlackMask, iTween.Hash("a", 1, "time", 1, "oncomplete","OnMaskShowAndLoad", "oncompletetarget", gameObject));
		
		AudioFadeOut();
	}

	
	void OnGameCenter(){
		AudioManager.Instance.PlaySound("ButtonClick");
	   
		// Bests are re-read from PlayerPrefs. Distance is reported times ten as an int, matching
		// the on-screen value.
		GlobalGameData.BestRunDistance = PlayerPrefs.GetFloat("BestRunDistance",0.0f);
		GlobalGameData.BestCombo = PlayerPrefs.GetInt("BestCombo",0);
		GlobalGameData.BestHitCarCount = PlayerPrefs.GetInt("BestHitCarCount",0);
		
		GameCenterBinding.reportScore((int)(GlobalGameData.BestRunDistance*10),GlobalGameData.LBID_BestRunDistance);
		GameCenterBinding.reportScore(GlobalGameData.BestCombo,GlobalGameData.LBID_BestCombo);
		GameCenterBinding.reportScore(GlobalGameData.BestHitCarCount,GlobalGameData.LBID_BestHitCarCount);

		GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);
	}
	
	public void OnStore(){
		if(!ButtonReady)
			return;
		
		AudioManager.Instance.PlaySound("ButtonClick");
		
		GlobalGameData.IsGoToStore = true;
		NextLoad = "Store";
		
		BlackMask.GetComponent<Renderer>().enabled = true;
		iTween.ColorTo(BlackMask, iTween.Hash("a", 1, "time", 1, "oncomplete","OnMaskShowAndLoad", "oncompletetarget", gameObject));
		
		AudioFadeOut();
		
	}
	
	void OnResetTasks(){
		// Removes the three stored task slots and their states.
		PlayerPrefs.DeleteKey("CurTask1");
		PlayerPrefs.DeleteKey("CurTask2");
		PlayerPrefs.DeleteKey("CurTask3");
		PlayerPrefs.DeleteKey("CurTaskState1");
		PlayerPrefs.DeleteKey("CurTaskState2");
		PlayerPrefs.DeleteKey("CurTaskState3");
	}
	
	void AudioFadeOutHalf(){
		
		iTween.MoveTo(AudioBG, iTween.Hash("y",3, "islocal", true, "time",0.5f));
	}
	
	void AudioFadeOut(){
		
		// Volume tweens to 0 over 0.8 seconds, which ends before the one-second mask fade triggers
		// the load. The tween is skipped when the volume is already 0.
		if(AudioListener.volume>0){
			iTween.ValueTo(gameObject, iTween.Hash("from", AudioListener.volume, "to", 0, "time", 0.8f, "onupdate", "OnVolumeFadeOut", "onupdatetarget", gameObject));
		}
	}
	
	void OnVolumeFadeOut(float newV){
		AudioListener.volume = newV;
	}
	
	void ShowMoreGame(){
		isShowingMoreGame = true;
		MoreGameDlg.SetActiveRecursively(true);
		iTween.ScaleFrom(MoreGameDlg, iTween.Hash("x", 0,"y", 0));
		// The dialog pops in from zero scale with an overshooting ease while moving to y 0.
		iTween.ScaleTo(MoreGameDlg, iTween.Hash("x", 1,"y", 1, "easetype", iTween.EaseType.easeOutBack, "time",0.5f));
		iTween.MoveTo(MoreGameDlg, iTween.Hash("y", 0, "time", 0.5f));
	}
	
	void OnMoreGameNinjaMustDie(){
		Application.OpenURL(GlobalGameData.URL_NinjaMustDie);
		// Each choice opens its link, then shrinks the dialog and drops it to y -85.
		// OnMoreGameDlgHide then restores the normal screen.
		iTween.ScaleTo(MoreGameDlg, iTween.Hash("x", 0,"y", 0, "time",0.5f, "oncomplete", "OnMoreGameDlgHide", "oncompletetarget", gameObject));
		iTween.MoveTo(MoreGameDlg, iTween.Hash("y", -85, "time", 0.5f));
	}
	void OnMoreGameNinjaEye(){
		Application.OpenURL(GlobalGameData.URL_NinjaEye);
		iTween.ScaleTo(MoreGameDlg, iTween.Hash("x", 0,"y", 0, "time",0.5f, "oncomplete", "OnMoreGameDlgHide", "oncompletetarget", gameObject));
		iTween.MoveTo(MoreGameDlg, iTween.Hash("y", -85, "time", 0.5f));
	}
	void OnMoreGameHungryBirds(){
		Application.OpenURL(GlobalGameData.URL_HungryBirds);
		iTween.ScaleTo(MoreGameDlg, iTween.Hash("x", 0,"y", 0, "time",0.5f, "oncomplete", "OnMoreGameDlgHide", "oncompletetarget", gameObject));
		iTween.MoveTo(MoreGameDlg, iTween.Hash("y", -85, "time", 0.5f));
	}
	void OnMoreGameSanta(){
		Application.OpenURL(GlobalGameData.URL_Santa);
		iTween.ScaleTo(MoreGameDlg, iTween.Hash("x", 0,"y", 0, "time",0.5f, "oncomplete", "OnMoreGameDlgHide", "oncompletetarget", gameObject));
		iTween.MoveTo(MoreGameDlg, iTween.Hash("y", -85, "time", 0.5f));
	}
	void OnMoreGameClose(){
		iTween.ScaleTo(MoreGameDlg, iTween.Hash("x", 0,"y", 0, "time",0.5f, "oncomplete", "OnMoreGameDlgHide", "oncompletetarget", gameObject));
		iTween.MoveTo(MoreGameDlg, iTween.Hash("y", -85, "time", 0.5f));
	}
	void OnMoreGameDlgHide(){
		MoreGameDlg.SetActiveRecursively(false);
		isShowingMoreGame = false;
		// Re-runs the end screen setup that was skipped when the dialog was shown.
		OnEnable();
	}
}

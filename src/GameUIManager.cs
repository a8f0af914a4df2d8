/*
 * Drives the in-run HUD and the pause, recover and quit flows, reading and writing the shared
 * static state in GlobalGameData. Start hides the dialogs, fades the combo and coin labels to
 * transparent and, on iPad, shifts several widgets 7.5 units sideways. Each frame, Update counts
 * down the combo timer, checks tasks every 3 seconds and pays a distance coin bonus when each
 * threshold is crossed. That bonus reaches ThisTimeCoin only when its fade-out tween ends. The
 * dialog handlers pause by setting Time.timeScale to 0 and undo it, and scene changes go through
 * Application.LoadLevel.
 */
using UnityEngine;

public class GameUIManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the latest instance, so other scripts reach this manager without a
	/// reference.
	/// </summary>
	public static GameUIManager instance;
	
	/// <summary>
	/// When true, restarting costs one unit of GlobalGameData.lifeCurrent, and the restart button
	/// is hidden when that count is 0.
	/// </summary>
	public bool isNeedAP;
	
	public GameObject OpenExplosion;
	public GameObject OpenYunshi;
	
	public GameObject AskRecoverDialog;
	public SpriteText RecoverCount;
	public GameObject BlackMask;
	public GameObject ResumeDlg;
	public TaskManager TaskMan;
	
	public SpriteText ComboCount;
	public GameObject Combo;
	public GameObject ComboText;
	public ComboLineControl ComboLine;
	
	/// <summary>
	/// Target x the combo panel slides to for a combo of 2 or more; a combo of 0 sends it to x 200
	/// instead.
	/// </summary>
	public float ComboTextPos = 55;
	
	float CheckTaskTimer = 0;
	public Task CompleteTaskShow;
	/// <summary>
	/// X the completed-task banner slides to; it is 7.5 smaller on iPad, matching the widget shifts
	/// in Start.
	/// </summary>
	float CompletedeTaskMoveToX = -41;
	
	public GameObject DistanceAddCoin;
	public SpriteText DistanceAddCoinText;
	public int AddCoinDistanceUnit = 200;
	/// <summary>
	/// Next bonus threshold, compared with CurrentRunDistance after scaling by 0.1, so the default
	/// unit of 200 pays at run distance 20, 40, 60 and so on.
	/// </summary>
	int CurAddCoinDistance = 0;
	public GameObject HPObject;
	public GameObject MPObject;
	public GameObject LastCarSkillLeftBtn;
	public GameObject LastCarSkillRightBtn;
	
	public GameObject DashCount;
	public GameObject MegaDashCount;
	
	public GameObject DistanceObj;
	public GameObject CurCoinShow;
	public GameObject CurCoinShowIcon;
	
	public GameObject PauseObj;
	
	public AudioBtnController theAudioBtnController;
	
	public GameObject[] LoadingPages;
	
	public GameObject LoadingText;
	public GameObject RestartBtn;
	
	/// <summary>
	/// Seconds left before the combo ends by timeout; every nonzero SetCombo refills it to
	/// ComboCDMax, and Update drains it only for cars without a combo line or the Bat car.
	/// </summary>
	float ComboCD;
	float ComboCDMax = 5f;
	
	// Use this for initialization
	void Awake()
	{
		instance = this;
	}
	
	void Start () 
	{
		// Restores the saved recover-item count that ShowAskRecoverDialog checks; it is 0 when
		// nothing was saved.
		GlobalGameData.ItemLifeCount = PlayerPrefs.GetInt("ItemLifeCount", 0);
		
		Invoke("LaterActiveExplosion",0.1f);
		
		AskRecoverDialog.transform.position = new Vector3(0, AskRecoverDialog.transform.position.y, AskRecoverDialog.transform.position.z);
		AskRecoverDialog.SetActiveRecursively(false);
		ResumeDlg.SetActiveRecursively(false);
		BlackMask.SetActiveRecursively(false);
		
		ComboCount.Text = string.Empty;
		
		// The label and number stay transparent until SetCombo fades them in at a combo of 2.
		iTween.ColorTo(ComboText,iTween.Hash("a", 0, "time", 0.1f));
		iTween.ColorTo(ComboCount.gameObject,iTween.Hash("a", 0, "time", 0.1f));
		
		// A zero-time fade hides the coin popup until AddDistanceCoin animates it.
		iTween.ColorTo(DistanceAddCoin,iTween.Hash("a", 0, "time", 0));
		
		// The first threshold is one unit, so with defaults the first payout comes at run distance
		// 20.
		CurAddCoinDistance = AddCoinDistanceUnit;
		
		if (GlobalGameData.IsIpad())
		{
			// Vector3.left * -7.5 moves right, so the widgets below are pushed in opposite
			// directions by the same amount.
			CompletedeTaskMoveToX -= 7.5f;
			
			HPObject.transform.Translate(Vector3.left * 7.5f);
			MPObject.transform.Translate(Vector3.left * -7.5f);
			LastCarSkillLeftBtn.transform.Translate(Vector3.left * 7.5f);
			LastCarSkillRightBtn.transform.Translate(Vector3.left * -7.5f);
			DistanceAddCoin.transform.Translate(Vector3.left * 7.5f);
			DistanceObj.transform.Translate(Vector3.left * 7.5f);
			CurCoinShow.transform.Translate(Vector3.left * 7.5f);
			CurCoinShowIcon.transform.Translate(Vector3.left * 7.5f);
			PauseObj.transform.Translate(-Vector3.left * 7.5f);
		}
	}
	
	/// <summary>
	/// A count of 0 slides the panel out to x 200 and resets the combo line if there is one. A
	/// count of 1 only refills the timer. For 2 or more, the number is shown with a punch, and
	/// outside a dash the LBJN car with theDashAdd adds a line of 0.3, 0.33 or 0.36 for levels 1, 2
	/// or higher, while the Bat car with theRecoverAdd adds an extra line of 0.3.
	/// </summary>
	public void SetCombo(int comboCount)
	{
		if (comboCount == 0)
		{
			iTween.MoveTo(Combo, iTween.Hash("x", 200, "time", 2.0f));
			if (GlobalGameData.HaveComboLine)
			{
				ComboLine.Reset();
			}
		}
		else
		{
			if (comboCount >= 2)
			{
				ComboCount.Text = comboCount.ToString();
			
				iTween.MoveTo(Combo, iTween.Hash("x", ComboTextPos, "time", 1.0f));
				iTween.PunchScale(ComboCount.gameObject,iTween.Hash("x", 2.0f, "y", 2.0f, "time", 1.0f));
				
				iTween.ColorTo(ComboText,iTween.Hash("a", 1, "time", 0.1f));
				iTween.ColorTo(ComboCount.gameObject,iTween.Hash("a", 1, "time", 0.1f));
				
				// These cars lose combos through the ComboCD timer in Update, so the label is also
				// scheduled to fade over 4.5 s after a 0.5 s delay.
				if (!GlobalGameData.HaveComboLine || GlobalGameData.CurrentCarType == CarType.Bat)
				{
					iTween.ColorTo(ComboText,iTween.Hash("a", 0, "time", 4.5f, "delay", 0.5f));
					iTween.ColorTo(ComboCount.gameObject,iTween.Hash("a", 0, "time", 4.5f, "delay", 0.5f));
				}
				
				
				if (!GlobalGameData.isCarDashing)
				{
					if (GlobalGameData.CurrentCarType == CarType.LBJN && GlobalGameData.CurrentCarObject.theDashAdd > 0)
					{
						if (GlobalGameData.CurrentCarObject.theDashAdd == 1)
						{
							ComboLine.AddLine(0.3f);
						}
						else if (GlobalGameData.CurrentCarObject.theDashAdd == 2)
						{
							ComboLine.AddLine(0.33f);
						}
						else 
						{
							ComboLine.AddLine(0.36f);
						}
					}
					else if (GlobalGameData.CurrentCarType == CarType.Bat && GlobalGameData.CurrentCarObject.theRecoverAdd > 0)
					{
						ComboLine.AddExtLine(0.3f);
					}
				}
			}
			
			// Refilled for every nonzero count, including 1, so each hit grants another ComboCDMax
			// seconds.
			ComboCD = ComboCDMax;
			
		}
		
		
	}
	
	/// <summary>
	/// The popup drops from y 70 to 64 and rises back over 1 s while it fades in and out. The coins
	/// are credited only in OnAddCoinDone, which the last fade calls with coinCount passed through
	/// oncompleteparams.
	/// </summary>
	public void AddDistanceCoin(int coinCount)
	{
		iTween.MoveFrom(DistanceAddCoin, iTween.Hash("y", 70));
		iTween.MoveTo(DistanceAddCoin, iTween.Hash("y", 64, "time", 0.5f, "easetype","linear"));
		iTween.MoveTo(DistanceAddCoin, iTween.Hash("y", 70, "time", 0.5f, "easetype","linear", "delay", 0.5f));
		
		iTween.ColorFrom(DistanceAddCoin,iTween.Hash("a", 0));
		iTween.ColorTo(DistanceAddCoin,iTween.Hash("a", 1, "time", 0.5f));
		iTween.ColorTo(DistanceAddCoin,iTween.Hash("a", 0, "time", 0.5f, "delay", 0.5f, "oncomplete","OnAddCoinDone", "oncompletetarget", gameObject, "oncompleteparams", coinCount));
		
		DistanceAddCoinText.Text = coinCount.ToString();
		
		iTween.PunchScale(DistanceObj.gameObject,iTween.Hash("x", 1, "y", 1, "time", 1));
		
		AudioManager.Instance.PlaySound("UITextSlider");
		AudioManager.Instance.PlaySound("InGameBonusCoin");
	}

	/// <summary>
	/// iTween completion callback that adds the popup's amount to this run's coin total.
	/// </summary>
	void OnAddCoinDone(int coinCount)
	{
		GlobalGameData.ThisTimeCoin += coinCount;
	}	
	
	void LaterActiveExplosion()
	{
		if (!GlobalGameData.IsInGuide)
			OpenExplosion.SetActiveRecursively(true);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// While the car is dead nothing here advances, including the combo timer and the task
		// checks.
		if (GlobalGameData.CurrentCarObject.IsDead)
			return;
		
		
		// Once ComboCD reaches 0, CheckCombo(false) is called every frame until a nonzero SetCombo
		// refills the timer.
		if (!GlobalGameData.HaveComboLine || GlobalGameData.CurrentCarType == CarType.Bat)
		{
			ComboCD -= Time.deltaTime;
			if (ComboCD <= 0f)
			{
				GlobalGameData.CurrentCarObject.CheckCombo(false);
			}
		}
		
		// During the guide the combo timer above still runs, but tasks and distance bonuses do
		// not.
		if (GlobalGameData.IsInGuide)
			return;
		
		CheckTaskTimer += Time.deltaTime;
		if (CheckTaskTimer >= 3f)
		{
			CheckTaskTimer = 0f;
			CheckTask();
		}
		
		// True only on the frame when distance crosses the threshold: now at or past it, but below
		// it one DeltaDistance earlier. Example: threshold 20, delta 0.4, now 20.2, so 19.8
		// before; this pays 100 (200 with double coin) and moves the threshold to 40.
		if (GlobalGameData.CurrentRunDistance >= CurAddCoinDistance * 0.1f 
			&& GlobalGameData.CurrentRunDistance - GlobalGameData.DeltaDistance < CurAddCoinDistance * 0.1f)
		{
			int addCoinValue = 100;
			if (GlobalGameData.IsHaveDoubleCoin)
				addCoinValue *= 2;
			
			AddDistanceCoin(addCoinValue);
			CurAddCoinDistance += AddCoinDistanceUnit;
		}
	}
	
	/// <summary>
	/// A non-null task from the manager is shown as complete by sliding the banner in from x -150
	/// over 1 s and back out after 2.5 s.
	/// </summary>
	void CheckTask()
	{
		Task tempTask = GlobalGameData.CurTaskManager.RealTimeCheckTask();
		if (tempTask != null)
		{
			CompleteTaskShow.UpdateTask(tempTask.Index);
			CompleteTaskShow.ShowComplete();
			
			iTween.MoveFrom(CompleteTaskShow.gameObject, iTween.Hash("x", -150));
			iTween.MoveTo(CompleteTaskShow.gameObject, iTween.Hash("x", CompletedeTaskMoveToX, "time", 1.0f));
			iTween.MoveTo(CompleteTaskShow.gameObject, iTween.Hash("x", -150, "time", 1.0f, "delay", 2.5f));
				
		}
	}
	
	/// <summary>
	/// With no recover item this does nothing; otherwise the game stays frozen at timeScale 0 until
	/// OnUseRecover or OnNotUseRecover runs.
	/// </summary>
	public void ShowAskRecoverDialog()
	{
		if (GlobalGameData.ItemLifeCount > 0)
		{
			Time.timeScale = 0;
			
			AskRecoverDialog.SetActiveRecursively(true);
			BlackMask.SetActiveRecursively(true);
			
			RecoverCount.Text = GlobalGameData.ItemLifeCount.ToString();
		}
	}
	
	/// <summary>
	/// Spends and saves one item, unpauses, then reactivates the car before calling Recover on it.
	/// </summary>
	void OnUseRecover()
	{
		if (GlobalGameData.ItemLifeCount>0)
		{
			GlobalGameData.isLifeCountItem = true;
			GlobalGameData.ItemLifeCount--;
			PlayerPrefs.SetInt("ItemLifeCount", GlobalGameData.ItemLifeCount);
			
			AskRecoverDialog.SetActiveRecursively(false);
			BlackMask.SetActiveRecursively(false);
			Time.timeScale = 1;
			
			GlobalGameData.CurrentCarObject.gameObject.SetActiveRecursively(true);
			GlobalGameData.CurrentCarObject.Recover();
			
			GlobalGameData.IsUsedFuHuo = true;
		}
	}
	
	void OnNotUseRecover()
	{
		GlobalGameData.isLifeCountItem = false;
		
		AskRecoverDialog.SetActiveRecursively(false);
		BlackMask.SetActiveRecursively(false);
		Time.timeScale = 1;
			
		GlobalGameData.CurrentCarObject.Dead();
	}
	
	/// <summary>
	/// Pausing is refused at timeScale 0 or 0.25, and at 0.9 during the guide. The restart button
	/// is hidden for a trial car, or when isNeedAP is set and lifeCurrent is 0.
	/// </summary>
	public void OnPause()
	{
		if (GlobalGameData.IsInGuide && Time.timeScale == 0.9f)
			return;
	
		if (Time.timeScale == 0.25f || Time.timeScale == 0)
			return;
		
		if (!GlobalGameData.IsInGuide)
		{
			SDK.ShowMoGoAD();
		}
		
		TaskMan.RefreshAllGameRun(false);
		
		if (!GlobalGameData.IsInGuide)
		{
			TaskMan.gameObject.SetActiveRecursively(true);
			TaskMan.transform.position = new Vector3(TaskMan.transform.position.x, 65, TaskMan.transform.position.z);
			TaskMan.SetTaskCompleteState();
		}
		
		ResumeDlg.SetActiveRecursively(true);
		
		if (GlobalGameData.IsTryingCar)
		{
			RestartBtn.SetActiveRecursively(false);
		}
		
		//没体力，disable restart2
		if (isNeedAP && GlobalGameData.lifeCurrent == 0)
		{
			RestartBtn.SetActiveRecursively(false);
		}
		
		BlackMask.SetActiveRecursively(true);
		
		// timeScale is still 1 here, so this scaled-time Invoke fires; the freeze itself happens
		// in LaterRefreshBtnState.
		Invoke("LaterRefreshBtnState",0.05f);
	}
	
	void LaterRefreshBtnState()
	{
		Time.timeScale = 0;
		theAudioBtnController.TheAudioManager.RefreshAudioState();
		theAudioBtnController.TheAudioManager.RefreshMusicState();
		
		// Volume drops to 0.3 while paused; OnResume restores it to 1 under the same test.
		if (GlobalGameData.IsAudioOn == 1 || GlobalGameData.IsMuteAudioBG == 0)
		{
			AudioListener.volume = 0.3f;
		}
	}
	
	void OnResume()
	{
		SDK.HideMoGoAD();
		// A pause left within 0.05s must not freeze the game after all.
		CancelInvoke("LaterRefreshBtnState");
		Time.timeScale = 1;
		TaskMan.gameObject.SetActiveRecursively(false);
		ResumeDlg.SetActiveRecursively(false);
		BlackMask.SetActiveRecursively(false);	
		if (GlobalGameData.IsAudioOn == 1 || GlobalGameData.IsMuteAudioBG == 0)
		{
			AudioListener.volume = 1;
		}
	}
	
	/// <summary>
	/// Time is unfrozen first so the tweens can run. The mask gets local z -5.5 and fades from
	/// alpha 0.5 to 1 over 0.5 s, then calls OnRealQuit, while AudioFadeOut lowers the volume over
	/// 0.45 s.
	/// </summary>
	void OnQuit()
	{
		TaskMan.RefreshAllGameRun(true);	
		CancelInvoke("LaterRefreshBtnState");
		Time.timeScale = 1;
		
		BlackMask.SetActiveRecursively(true);
		BlackMask.transform.localPosition = new Vector3(BlackMask.transform.localPosition.x, BlackMask.transform.localPosition.y, -5.5f);
		
		iTween.ColorFrom(BlackMask, iTween.Hash("a", 0.5f));
		iTween.ColorTo(BlackMask, iTween.Hash("a", 1, "time", 0.5f, "oncomplete", "OnRealQuit", "oncompletetarget", gameObject));
		
		AudioFadeOut();
	}
	
	/// <summary>
	/// Skipped when already silent; each tween step writes its value back through OnVolumeFadeOut.
	/// </summary>
	void AudioFadeOut()
	{
		if (AudioListener.volume > 0)
			iTween.ValueTo(gameObject, iTween.Hash("from", AudioListener.volume, "to", 0, "time", 0.45f, "onupdate", "OnVolumeFadeOut", "onupdatetarget", gameObject));
	}
	
	void OnVolumeFadeOut(float newV)
	{
		AudioListener.volume = newV;
	}
	
	void OnRealQuit()
	{
		// If a level is already loading, a second call does not start another load.
		if (Application.isLoadingLevel)
			return;		
		
		// The guide shows the first loading page with IsGoToStore false. Otherwise a random page
		// is shown with IsGoToStore true, since the int Random.Range excludes its upper bound and
		// so covers every index.
		if (GlobalGameData.IsInGuide)
		{
			GlobalGameData.IsGoToStore = false;

			LoadingPages[0].SetActiveRecursively(true);
			LoadingText.SetActiveRecursively(true);
			
			Application.LoadLevel("Store");
		}
		else{
			GlobalGameData.IsGoToStore = true;
			
			SDK.HideMoGoAD();
			
			LoadingPages[Random.Range(0, LoadingPages.Length)].SetActiveRecursively(true);
			LoadingText.SetActiveRecursively(true);
			
			Application.LoadLevel("Store");
		}
	}
	
	/// <summary>
	/// Outside the guide with isNeedAP set, a restart needs lifeCurrent of at least 1 and
	/// decrements both the memory and saved counts. The saved count is written only if it stays at
	/// 0 or above. Example: saved 2 becomes 1, while saved 0 is left unwritten.
	/// </summary>
	void OnRestart()
	{
		if (!GlobalGameData.IsInGuide)
		{
			//restart 2
			if (isNeedAP)
			{
				if (GlobalGameData.lifeCurrent < 1)
					return;
				
				int lifeCurrent = PlayerPrefs.GetInt("LifeCurrent", 0);
					
				GlobalGameData.lifeCurrent--;
				
				lifeCurrent--;
				
				if (lifeCurrent >= 0)
					PlayerPrefs.SetInt("LifeCurrent", lifeCurrent);
			}
		}
		
		GlobalGameData.CurrentRunDistance = 0;
		TaskMan.RefreshAllGameRun(true);
		Time.timeScale = 1;
		Application.LoadLevel("Game");
	}
	
	/// <summary>
	/// Ignored while paused or while a dash is running (OpenDashDistance above 0). Starts a 2000
	/// dash, slides both dash buttons off and deactivates them when they arrive, then saves the
	/// reduced item count.
	/// </summary>
	void OnUseDash()
	{
		if (Time.timeScale == 0 || GlobalGameData.CurrentCarObject.OpenDashDistance > 0)
			return;
		
		GlobalGameData.CurrentCarObject.SetOpenDash(2000);
		
		iTween.MoveTo(DashCount.gameObject, iTween.Hash("x", -150, "time", 1.0f, "oncomplete", "OnDashCountHidden", "oncompletetarget", gameObject));
		iTween.MoveTo(MegaDashCount.gameObject, iTween.Hash("x", 150, "time", 1.0f, "oncomplete", "OnMegaDashCountHidden", "oncompletetarget", gameObject));
		
		GlobalGameData.ItemOpenDashCount--;
		PlayerPrefs.SetInt("ItemOpenDashCount", GlobalGameData.ItemOpenDashCount);
	}
	
	/// <summary>
	/// Same flow as OnUseDash, with a 5000 dash and the mega item count.
	/// </summary>
	void OnUseMegaDash()
	{
		if (Time.timeScale == 0 || GlobalGameData.CurrentCarObject.OpenDashDistance > 0)
			return;
		
		GlobalGameData.CurrentCarObject.SetOpenDash(5000);
		
		iTween.MoveTo(DashCount.gameObject, iTween.Hash("x", -150, "time", 1.0f, "oncomplete", "OnDashCountHidden", "oncompletetarget", gameObject));
		iTween.MoveTo(MegaDashCount.gameObject, iTween.Hash("x", 150, "time", 1.0f, "oncomplete", "OnMegaDashCountHidden", "oncompletetarget", gameObject));
		
		GlobalGameData.ItemMegaOpenDashCount--;
		PlayerPrefs.SetInt("ItemMegaOpenDashCount", GlobalGameData.ItemMegaOpenDashCount);
	}
	
	void OnMegaDashCountHidden()
	{
		MegaDashCount.gameObject.SetActiveRecursively(false);
	}
	
	void OnDashCountHidden()
	{
		DashCount.gameObject.SetActiveRecursively(false);		
	}
	
	/// <summary>
	/// Goes to the Store with IsGoToStore false and IsInGuide left set.
	/// </summary>
	void OnGuideTitle()
	{
		TaskMan.RefreshAllGameRun(true);	
		Time.timeScale = 1;
		GlobalGameData.IsGoToStore = false;
		Application.LoadLevel("Store");
	}
	
	/// <summary>
	/// Ends the guide and opens the Store with IsGoToStore true.
	/// </summary>
	void OnGuideStore()
	{
		TaskMan.RefreshAllGameRun(true);	
		Time.timeScale = 1;
		GlobalGameData.IsInGuide = false;
		GlobalGameData.IsGoToStore = true;
		Application.LoadLevel("Store");
	}
	
	void OnGuideRealGo()
	{
		Time.timeScale = 1;
		GlobalGameData.IsInGuide = false;
		Application.LoadLevel("Game");
	}
	
	void OnSensitivityChanged()
	{
		
	}
}

/*
 * Runs the title screen. On start it either goes straight to the store view or plays the animated
 * title intro, then handles button messages for store, profile, credits, tutorial, leaderboard,
 * the more-games dialog and quit. Shared flags decide which input is honoured: IsInputValid,
 * isClickValid, and the two overlay flags, which keep pages mutually exclusive. Most transitions
 * chain through iTween oncomplete callbacks named by string on this gameObject, so renaming a
 * callback breaks its chain without a compile error. Every path that loads the game scene goes
 * BlackMask fade, LaterLoadGame, LoadingPage fade, then LaterRealLoadGame.
 */
using UnityEngine;

public class TitleUIControl : MonoBehaviour
{

    /// <summary>
    /// Resolved in Start. ReStart resolves it again by object name if it is still null when called.
    /// </summary>
    private AudioManager theAudioManager;
    
    public GameObject BlackMask;
    /// <summary>
    /// Either "Store" or "Game". GoToOtherScene does nothing when it holds "Store", because the
    /// store lives in this scene.
    /// </summary>
    private string NextSceneName;

    public GameObject TitleBtns;
    public GameObject Title_Profile;
    public GameObject Title_Credit;
    /// <summary>
    /// Set by both the profile page and the credits page, so it means any full-page overlay is
    /// open. Store, guide, credits and more-games presses are refused while it is true.
    /// </summary>
    private bool isShowingProfile = false;
    public SpriteText TotalRun;
    public SpriteText OneTimeRun;
    public SpriteText TotalDestroy;
    public SpriteText OneTileDestroy;
    public SpriteText BestCombo;
    public GameObject GuideBtn;

    public GameObject LineAll;
    
    public GameObject TitleBoard;
    public GameObject LightBPoint;

    public GameObject TitleCam;
    public GameObject StoreCam;

    public StoreMenuControl StoreControl;

    public GameObject Light1;
    public GameObject Light2;
    public ParticleEmitter Fire1;
    public ParticleEmitter Fire2;
    public ParticleEmitter FireTop;

    public GameObject VehicleLine;

    public GameObject TopThing;

    public GameObject LoadingPageText;
    public GameObject LoadingPage;

    public PackedSprite LeftDay;
    public SpriteText LeftDayText;

    public GameObject TitleAll;
    
    public UIRadioBtn AudioRadioBtn;
    
    public AudioListener CameraAudioLis;
    
    public UIButton ProfileBtn;
    public UIButton ProfileBackBtn;
    
    public UIButton CreditBtn;
    public UIButton CreditBackBtn;
    
    public GameObject AudioMusicParent;
    
    public GameObject MoreGameDlg;
    /// <summary>
    /// Set when the dialog opens and cleared only in OnMoreGameDlgHide, after the shrink animation
    /// ends. Other buttons therefore stay blocked until the dialog is fully gone.
    /// </summary>
    private bool isShowingMoreGame = false;
    
    
    /// <summary>
    /// Turned false once a fade toward the game scene starts, so no further button can interfere
    /// with the load.
    /// </summary>
    private bool IsInputValid = true;
    /// <summary>
    /// Turned false by a store press and back to true only when the title board finishes its drop
    /// in OnTitleBoardDroped. Profile, credits, guide and quit are ignored in between.
    /// </summary>
    private bool isClickValid = true;
	// Use this for initialization
	void Start () {

        //锁定FPS = 60
        Application.targetFrameRate = 60;
        
       
        // A missing key reads as 0, which means the store tutorial has not been finished yet.
        if (PlayerPrefs.GetInt("StoreGuideOver", 0) == 0)
        {
            GlobalGameData.IsStoreInGuide = true;
        }
        else
        {
            GlobalGameData.IsStoreInGuide = false;
        }

        //AudioChange
        if (theAudioManager == null)
        {
            // The singleton is preferred. The fallback requires a scene object named
            // "AudioManager" that carries the component; otherwise GetComponent is called on null.
            if (AudioManager.Instance != null)
            {
                theAudioManager = AudioManager.Instance;
            }
            else
            {
                theAudioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
            }
        }
        
        // Days until a fixed target date, truncated toward zero by the int cast. For example, 10.7
        // days left shows 10 with animation 0. A TotalDays of -3.2 becomes -3 and shows 3 with
        // animation 1. Anything under one day either side shows 0 with animation 0.
        System.DateTime currentTime = System.DateTime.Now;
        
        System.DateTime endTime = new System.DateTime(2012, 12, 21);
        
        System.TimeSpan ts = endTime.Subtract(currentTime);
        
        int ss = (int)ts.TotalDays;
        
        if (ss >= 0)
        {
            LeftDay.PlayAnim(0);
            LeftDayText.Text = ss.ToString();
        }
        else
        {
            LeftDay.PlayAnim(1);
            LeftDayText.Text = (-ss).ToString();
        }
	    
        // When returning to the store, the intro is skipped and the title is lifted away at once.
        // The profile and credits pages are reset the same way ReStart does it.
        if (GlobalGameData.IsGoToStore)
        {
            NextSceneName = "Store";
            
            LaterDragLine();

            VehicleLine.SetActiveRecursively(true);
            
            StoreControl.Restart();
        
            Title_Profile.SetActiveRecursively(false);
            Title_Profile.transform.localPosition = new Vector3(0, 0, -2);
            
            Title_Credit.SetActiveRecursively(false);
            Title_Credit.transform.localPosition = new Vector3(0, 0, -2);
        }
        else
        {
            //title music...
            theAudioManager.PlaySound("TitleBegin");
            
            // ReStart is called by name 0.5 s after the opening sound starts.
            Invoke("ReStart" , 0.5f);
        }
        
        // Runs in both branches. In the store branch, LaterDragLine's store tween later calls
        // OnStoreMoveDone, which calls SetMovingDone when the panel arrives.
        StoreControl.SetMovingUnDo();
	}

    /// <summary>
    /// Quit is honoured only when no load is pending and the title board has settled.
    /// </summary>
    private void Invoke_QuitGame()
    {
        if (!IsInputValid)
            return;
        
        if (!isClickValid)
            return;
        
        AndroidInterface.Instance.ExitGame();
    }
    
    /// <summary>
    /// Shows the title, refreshes the saved stats, then starts the drop-in animation. The LianTiao
    /// sound started here is stopped by PlayTitleBeginSound.
    /// </summary>
    public void ReStart()
    {
        if (theAudioManager == null)
        {
            theAudioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        }
        theAudioManager.PlaySound("LianTiao");
        
		TitleAll.SetActiveRecursively(true);
		
		// The guide button stays hidden until the tutorial has been passed once.
		if (PlayerPrefs.GetInt("IsGuidePass", 0) == 0)
		{
			GuideBtn.SetActiveRecursively(false);
		}
		
		// The title buttons fade to full alpha over 1 s, starting after 0.5 s.
		iTween.ColorTo(TitleBtns, iTween.Hash("a",1, "time", 1f, "delay", 0.5f));

        // Distances are stored as floats and shown times ten, truncated. For example, 12.37
        // becomes 123.7 and displays as 123.
        TotalRun.Text =  ((int)(PlayerPrefs.GetFloat("TotalRunDistance", 0)*10)).ToString();
        OneTimeRun.Text =  ((int)(PlayerPrefs.GetFloat("BestRunDistance", 0)*10)).ToString();
        TotalDestroy.Text =  PlayerPrefs.GetInt("TotalHitCar").ToString();
        OneTileDestroy.Text =  PlayerPrefs.GetInt("BestHitCarCount").ToString();
        BestCombo.Text =  PlayerPrefs.GetInt("BestCombo").ToString();

        Title_Profile.SetActiveRecursively(false);
        Title_Profile.transform.localPosition = new Vector3(0, 0, -2);

        Title_Credit.SetActiveRecursively(false);
        Title_Credit.transform.localPosition = new Vector3(0, 0, -2);
        
        LaterDropLine();
    }

    /// <summary>
    /// Drops every title element to local y 0 with a bounce and pushes the store panel down to y
    /// -260. The board's landing starts the bobbing loop, and the lamp swing loops through
    /// OnLightBUp and OnLightBDown.
    /// </summary>
    void LaterDropLine()
    {
        // The music controls jump to x -50, then slide back to x 0 over 0.5 s after a 1 s delay.
        iTween.MoveFrom(AudioMusicParent, iTween.Hash("x", -50, "islocal", true));
        iTween.MoveTo(AudioMusicParent, iTween.Hash("x", 0, "islocal", true, "time", 0.5f, "delay", 1.0f));
        
        Light1.SetActiveRecursively(true);
        Light2.SetActiveRecursively(true);
        
        Fire1.emit = true;
        Fire2.emit = true;
        FireTop.emit = true;

        iTween.MoveTo(TitleBoard, iTween.Hash("y", 0, "islocal", true, "time",1.6f, "easetype", iTween.EaseType.easeOutBounce,
                                              "oncomplete", "OnTitleBoardDroped", "oncompletetarget", gameObject));
        
        iTween.MoveTo(LineAll, iTween.Hash("y", 0, "islocal", true, "time",1.5f, "easetype", iTween.EaseType.easeOutBounce));
        iTween.RotateTo(LightBPoint, iTween.Hash("z", 30, "time",1, "easetype", iTween.EaseType.easeInOutSine,
                                                 "oncomplete", "OnLightBUp", "oncompletetarget", this.gameObject));
        
        iTween.MoveTo(StoreControl.gameObject, iTween.Hash("y", -260, "islocal", true, "time",1.5f, "easetype", iTween.EaseType.easeOutBounce));
        
        iTween.MoveTo(TopThing, iTween.Hash("y", 0, "islocal", true, "time",1.5f, "easetype", iTween.EaseType.easeOutBounce));
        
        // The transition sound is stopped and replaced 0.5 s after the drop begins.
        Invoke("PlayTitleBeginSound", 0.5f);
    }
    
    void PlayTitleBeginSound()
    {
        theAudioManager.StopSound("LianTiao");
        theAudioManager.PlaySound("ChangePageEnd");
    }

    /// <summary>
    /// The reverse of LaterDragLine's counterpart LaterDropLine: lights and fire are switched off,
    /// title pieces rise to local y 330 and the store panel slides to y 0. TitleAll is deactivated
    /// only when the board arrives, in OnTitleMoveUp.
    /// </summary>
    void LaterDragLine()
    {
        Light1.SetActiveRecursively(false);
        Light2.SetActiveRecursively(false);
        
        Fire1.emit = false;
        Fire2.emit = false;
        FireTop.emit = false;

        // Clears the board's running tweens, including the endless bob chain, before the lift
        // tween is added.
        iTween.Stop(TitleBoard);
        iTween.MoveTo(TitleBoard, iTween.Hash("y", 330, "islocal", true, "time",1.3f, "easetype", iTween.EaseType.easeOutBounce,
                                              "oncomplete", "OnTitleMoveUp", "oncompletetarget", this.gameObject));
        
        iTween.MoveTo(LineAll, iTween.Hash("y", 330, "islocal", true, "time",1.5f, "easetype", iTween.EaseType.easeOutBounce));
        
        iTween.MoveTo(StoreControl.gameObject, iTween.Hash("y", 0, "islocal", true, "time",1.5f, "easetype", iTween.EaseType.easeOutBounce,
                                                           "oncomplete", "OnStoreMoveDone", "oncompletetarget", this.gameObject));

        iTween.MoveTo(TopThing, iTween.Hash("y", 330, "islocal", true, "time",1.5f, "easetype", iTween.EaseType.easeOutBounce));
    }
    
    void OnStoreMoveDone()
    {
        StoreControl.SetMovingDone();
    }

    void OnTitleMoveUp()
    {
        TitleAll.SetActiveRecursively(false);
    }

    //move title from one higher position to one lower postion...
    void OnTitleBoardDroped()
    {
        // Starts an endless bob between y 4 and y -4, with each leg taking 1.6 s. OnTitleBoardDown
        // and OnTitleBoardUp keep handing off to each other. Clicks are re-enabled here, once the
        // board has landed.
        iTween.MoveTo(TitleBoard, iTween.Hash("y", 4, "islocal", true, "time",1.6f, "easetype", iTween.EaseType.easeInOutSine,
                                              "oncomplete", "OnTitleBoardDown", "oncompletetarget", this.gameObject));
        
        isClickValid = true;
    }
    
    void OnTitleBoardDown()
    {
        iTween.MoveTo(TitleBoard, iTween.Hash("y", -4, "islocal", true, "time",1.6f, "easetype", iTween.EaseType.easeInOutSine,
                                              "oncomplete", "OnTitleBoardUp", "oncompletetarget", this.gameObject));
    }
    
    void OnTitleBoardUp()
    {
        iTween.MoveTo(TitleBoard, iTween.Hash("y", 4, "islocal", true, "time",1.6f, "easetype", iTween.EaseType.easeInOutSine,
                                              "oncomplete", "OnTitleBoardDown", "oncompletetarget", this.gameObject));
    }
    
    void OnLightBUp()
    {
        iTween.RotateTo(LightBPoint, iTween.Hash("z", -10, "time" ,2, "easetype", iTween.EaseType.easeInOutSine,
                                                 "oncomplete", "OnLightBDown", "oncompletetarget", this.gameObject));
    }

    void OnLightBDown()
    {
        iTween.RotateTo(LightBPoint, iTween.Hash("z", 30, "time" ,2, "easetype", iTween.EaseType.easeInOutSine,
                                                 "oncomplete", "OnLightBUp", "oncompletetarget", this.gameObject));
    }
    
    /// <summary>
    /// Final step of every fade-out of the mask. OnTitleProfile and both back handlers treat an
    /// active mask as a fade still in progress.
    /// </summary>
    void OnMaskHide()
    {
        BlackMask.SetActiveRecursively(false);
    }



    // Update is called once per frame
	void Update () {

    }
    
    void OnTitlePlay()
    {
        
    }

    /// <summary>
    /// Before the tutorial has been passed, a store press starts the tutorial run in the game scene
    /// instead: car type Car7, saved car slot 0, guide step 0. After that, it lifts the title and
    /// shows the store in place.
    /// </summary>
    void OnTitleStore()
    {
        if (!IsInputValid)
            return;
        
        if (isShowingProfile || isShowingMoreGame)
            return;
        
        isClickValid = false;
        
        if (PlayerPrefs.GetInt("IsGuidePass", 0) == 0)
        {
            //做第一次操作时进入新手引导...
            GlobalGameData.CurrentCarType = CarType.Car7;
            PlayerPrefs.SetInt("UsingCar", 0);

            GlobalGameData.IsInGuide = true;
            GlobalGameData.GuideCarStep = 0;
            NextSceneName = "Game";

            // The mask fades from transparent to opaque in 0.5 s, then LaterLoadGame continues the
            // load.
            BlackMask.SetActiveRecursively(true);
            iTween.ColorFrom(BlackMask, iTween.Hash("a", 0));
            iTween.ColorTo(BlackMask, iTween.Hash("a", 1, "time", 0.5f,
                                                "oncomplete", "LaterLoadGame", "oncompletetarget", gameObject));

            IsInputValid = false;
        }
        else
        {
            //Go to store.
            NextSceneName = "Store";
          
            GlobalGameData.IsInGuide = false;
            
            IsInputValid = true;
            
            LaterDragLine();

            VehicleLine.SetActiveRecursively(true);

            StoreControl.Restart();
        }
    }

    /// <summary>
    /// Uses the same fade-to-load sequence as the tutorial start, but only when the next scene is
    /// not the in-scene store.
    /// </summary>
    void GoToOtherScene()
    {
        if (NextSceneName == "Store")
        {
            return;
        }
        else
        {
            BlackMask.SetActiveRecursively(true);
            iTween.ColorFrom(BlackMask, iTween.Hash("a", 0));
            iTween.ColorTo(BlackMask, iTween.Hash("a", 1, "time", 0.5f,
                                                "oncomplete", "LaterLoadGame", "oncompletetarget", gameObject));
            IsInputValid = false;
        }
    }
    
    /// <summary>
    /// Second stage of the load: the loading page fades in over 0.5 s before the scene load is
    /// requested.
    /// </summary>
    void LaterLoadGame()
    {
        LoadingPageText.SetActiveRecursively(true);
        LoadingPage.SetActiveRecursively(true);
        iTween.ColorFrom(LoadingPage, iTween.Hash("a", 0));
        iTween.ColorTo(LoadingPage, iTween.Hash("a", 1, "time", 0.5f,
                                              "oncomplete", "LaterRealLoadGame", "oncompletetarget", gameObject));
    }
    
    void LaterRealLoadGame()
    {
        // Prevents a second LoadLevel request if this callback fires again while a load is already
        // running.
        if (Application.isLoadingLevel)
            return;
        
        Application.LoadLevel("Game");
    }

    /// <summary>
    /// The stats are refreshed before the overlay checks, so even a refused press updates the
    /// displayed numbers.
    /// </summary>
    void OnTitleProfile()
    {
        if (!IsInputValid)
            return;
        
        if (!isClickValid)
            return;
        
        //把所有的刷新操作进行整合...
        
        if (DebugLogic.instance != null)
        {
            // This debug switch wipes all saved data, then marks both tutorials as passed and
            // seeds the coin, gold and life counts in memory and in saved data.
            if (DebugLogic.instance.isDebugClickProfileIntoDebugMode)
            {
                
                PlayerPrefs.DeleteAll();
                
                PlayerPrefs.SetInt("IsGuidePass", 1);
                PlayerPrefs.SetInt("StoreGuideOver", 1);
                
                GlobalGameData.TotalCoin = 500000;
                GlobalGameData.TotalGoldCoin = 5000;
                PlayerPrefs.SetInt("TotalCoin", GlobalGameData.TotalCoin);
                PlayerPrefs.SetInt("TotalGoldCoin", GlobalGameData.TotalGoldCoin);

                GlobalGameData.ItemLifeCount = 3;
                PlayerPrefs.SetInt("ItemLifeCount", GlobalGameData.ItemLifeCount);
                
            }
        }
        
        TotalRun.Text =  ((int)(PlayerPrefs.GetFloat("TotalRunDistance", 0f)*10)).ToString();
        OneTimeRun.Text =  ((int)(PlayerPrefs.GetFloat("BestRunDistance", 0)*10)).ToString();
        TotalDestroy.Text =  PlayerPrefs.GetInt("TotalHitCar").ToString();
        OneTileDestroy.Text =  PlayerPrefs.GetInt("BestHitCarCount").ToString();
        BestCombo.Text =  PlayerPrefs.GetInt("BestCombo").ToString();
        
        if (isShowingProfile || isShowingMoreGame)
            return;
        
        // An active mask means a fade is still running, so the press is refused to avoid stacking
        // fades.
        if (BlackMask.active)
            return;
        
        isShowingProfile = true;
        
        iTween.Stop(BlackMask);
        
        BlackMask.SetActiveRecursively(true);
        // The mask starts opaque and fades to transparent over 0.5 s. The pages are swapped
        // underneath it in the same frame, so the swap is never seen.
        iTween.ColorFrom(BlackMask, iTween.Hash("a", 1));
        iTween.ColorTo(BlackMask, iTween.Hash("a", 0, "time", 0.5f,
                                            "oncomplete", "OnMaskHide", "oncompletetarget", gameObject));
        
        TitleAll.SetActiveRecursively(false);
        
        Title_Profile.SetActiveRecursively(true);
        
        // Resets the back button's visual state, which may be left over from its last press.
        ProfileBackBtn.SetState(0);
    }
    
    void OnTitleCredit()
    {
        if (isShowingProfile || isShowingMoreGame || !IsInputValid)
            return;
        
        if (!isClickValid)
            return;

        // In debug mode, opening the credits wipes all saved data.
        if (GlobalGameData.IsInDebug)
        {
            PlayerPrefs.DeleteAll();
        }
        
        // Credits reuse the profile flag, so the two pages exclude each other and both block the
        // other buttons.
        isShowingProfile = true;

        iTween.Stop(BlackMask);
        
        BlackMask.SetActiveRecursively(true);
        iTween.ColorFrom(BlackMask, iTween.Hash("a", 1));
        iTween.ColorTo(BlackMask, iTween.Hash("a", 0, "time", 0.5f,
                                            "oncomplete", "OnMaskHide", "oncompletetarget", gameObject));
        
        TitleAll.SetActiveRecursively(false);
        
        Title_Credit.SetActiveRecursively(true);
        
        CreditBackBtn.SetState(0);
    }
    
    /// <summary>
    /// Closes the profile page with a quicker 0.2 s mask fade. Unlike credits back, it does not
    /// check isClickValid.
    /// </summary>
    void OnProfileBack()
    {
        if (BlackMask.active)
            return;
        
        if (!IsInputValid)
            return;
        
        isShowingProfile = false;
        
        Title_Profile.SetActiveRecursively(false);
        
        TitleAll.SetActiveRecursively(true);

        ProfileBtn.SetState(0);
        
        iTween.Stop(BlackMask);
        
        BlackMask.SetActiveRecursively(true);
        iTween.ColorFrom(BlackMask, iTween.Hash("a", 1));
        iTween.ColorTo(BlackMask, iTween.Hash("a", 0, "time", 0.2f,
                                            "oncomplete", "OnMaskHide", "oncompletetarget", gameObject));
        
        // Runs after TitleAll's recursive activation, the same order ReStart uses, so the guide
        // button ends up hidden until the tutorial has been passed.
        if (PlayerPrefs.GetInt("IsGuidePass", 0) == 0)
		{
			GuideBtn.SetActiveRecursively(false);
		}
    }
    
    void OnCreditBack()
    {
        if (BlackMask.active)
            return;
        
        if (!IsInputValid)
            return;
        
        if (!isClickValid)
            return;
        
        // Clears the shared overlay flag set by OnTitleCredit.
        isShowingProfile = false;
        
        Title_Credit.SetActiveRecursively(false);
        
        TitleAll.SetActiveRecursively(true);

        CreditBtn.SetState(0);
        
        iTween.Stop(BlackMask);
        
        BlackMask.SetActiveRecursively(true);
        iTween.ColorFrom(BlackMask, iTween.Hash("a", 1));
        iTween.ColorTo(BlackMask, iTween.Hash("a", 0, "time", 0.2f,
                                            "oncomplete", "OnMaskHide", "oncompletetarget", gameObject));
        
        if (PlayerPrefs.GetInt("IsGuidePass", 0) == 0)
		{
			GuideBtn.SetActiveRecursively(false);
		}
    }

	/// <summary>
	/// Replays the tutorial with the same setup as a first store press. It always heads to the game
	/// scene through LaterLoadGame.
	/// </summary>
	void OnTitleGuide()
	{
		if (isShowingProfile || isShowingMoreGame)
			return;
        
        if (!isClickValid)
            return;
        
		GlobalGameData.CurrentCarType = CarType.Car7;
		PlayerPrefs.SetInt("UsingCar", 0);

		GlobalGameData.IsInGuide = true;
		GlobalGameData.GuideCarStep = 0;

		BlackMask.SetActiveRecursively(true);
		iTween.ColorFrom(BlackMask, iTween.Hash("a", 0));
		iTween.ColorTo(BlackMask, iTween.Hash("a", 1, "time", 0.5f,
		                                    "oncomplete", "LaterLoadGame", "oncompletetarget", gameObject));

		IsInputValid = false;
	}

    /// <summary>
    /// Copies the saved bests into GlobalGameData, reports each one to its leaderboard ID, then
    /// opens the all-time leaderboard view.
    /// </summary>
    void OnGameCenter()
    {
        print("Show GameCenter");
        
        GlobalGameData.BestRunDistance = PlayerPrefs.GetFloat("BestRunDistance", 0);
        GlobalGameData.BestCombo = PlayerPrefs.GetInt("BestCombo", 0);
        GlobalGameData.BestHitCarCount = PlayerPrefs.GetInt("BestHitCarCount", 0);

        // 分数相应的转为0.1，跑酷的距离数据提交GC时，换算回km
        GameCenterBinding.reportScore((int)(GlobalGameData.BestRunDistance * 10), GlobalGameData.LBID_BestRunDistance);       
        
        GameCenterBinding.reportScore(GlobalGameData.BestCombo, GlobalGameData.LBID_BestCombo);
        
        GameCenterBinding.reportScore(GlobalGameData.BestHitCarCount, GlobalGameData.LBID_BestHitCarCount);

        GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);
    }
    
    /// <summary>
    /// The dialog grows from scale 0 to 1 with an overshoot ease and moves to world y 0, both over
    /// 0.5 s.
    /// </summary>
    void OnTitleMoreGame()
    {
        if (isShowingProfile || isShowingMoreGame)
            return;
        
        isShowingMoreGame = true;
        
        MoreGameDlg.SetActiveRecursively(true);
        iTween.ScaleFrom(MoreGameDlg, iTween.Hash("x", 0, "y", 0));
        iTween.ScaleTo(MoreGameDlg, iTween.Hash("x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack, "time", 0.5f));
        iTween.MoveTo(MoreGameDlg, iTween.Hash("y", 0, "time", 0.5f));
    }
    
    /// <summary>
    /// Each link button opens its URL and then closes the dialog the same way OnMoreGameClose does.
    /// The shrink toward y -85 ends in OnMoreGameDlgHide.
    /// </summary>
    void OnMoreGameNinjaMustDie()
    {
        Application.OpenURL(GlobalGameData.URL_NinjaMustDie);
        
        iTween.ScaleTo(MoreGameDlg, iTween.Hash("x", 0, "y", 0, "time", 0.5f,
                                                "oncomplete", "OnMoreGameDlgHide", "oncompletetarget", gameObject));
        iTween.MoveTo(MoreGameDlg, iTween.Hash("y", -85, "time", 0.5f));
    }
    
    void OnMoreGameNinjaEye()
    {
        Application.OpenURL(GlobalGameData.URL_NinjaEye);
        
        iTween.ScaleTo(MoreGameDlg, iTween.Hash("x", 0, "y", 0, "time", 0.5f,
                                                "oncomplete", "OnMoreGameDlgHide", "oncompletetarget", gameObject));
        iTween.MoveTo(MoreGameDlg, iTween.Hash("y", -85, "time", 0.5f));
    }
    
    void OnMoreGameHungryBirds()
    {
        Application.OpenURL(GlobalGameData.URL_HungryBirds);
        
        iTween.ScaleTo(MoreGameDlg, iTween.Hash("x", 0, "y", 0, "time", 0.5f,
                                                "oncomplete", "OnMoreGameDlgHide", "oncompletetarget", gameObject));
        iTween.MoveTo(MoreGameDlg, iTween.Hash("y", -85, "time", 0.5f));
    }
    
    void OnMoreGameSanta()
    {
        Application.OpenURL(GlobalGameData.URL_Santa);
        
        iTween.ScaleTo(MoreGameDlg, iTween.Hash("x", 0, "y", 0, "time", 0.5f,
                                                "oncomplete", "OnMoreGameDlgHide", "oncompletetarget", gameObject));
        iTween.MoveTo(MoreGameDlg, iTween.Hash("y", -85, "time", 0.5f));
    }
    
    void OnMoreGameClose()
    {
        iTween.ScaleTo(MoreGameDlg, iTween.Hash("x", 0, "y", 0, "time", 0.5f,
                                                "oncomplete", "OnMoreGameDlgHide", "oncompletetarget", gameObject));
        iTween.MoveTo(MoreGameDlg, iTween.Hash("y", -85, "time", 0.5f));
    }
    
    /// <summary>
    /// Runs only once the shrink finishes, which is why isShowingMoreGame stays true during the
    /// close animation.
    /// </summary>
    void OnMoreGameDlgHide()
    {
        MoreGameDlg.SetActiveRecursively(false);
        
        isShowingMoreGame = false;
    }
}

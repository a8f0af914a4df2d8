/*
 * Runs the store screen, which slides between a root page, per-car vehicle pages, items, coins and
 * life panels and a task overlay. Each slide is an iTween animation, and its oncomplete callbacks
 * clear isMovingPage, IsInputValid or GlobalGameData.StorePageBlockUI again. Swipes, the Escape
 * key and button messages all pass through those flags and through GlobalGameData.IsStoreInGuide
 * before they act. Restart reloads the coin balances, may grant a daily reward box, and starts the
 * store guide, which OnGuideNext walks through one dialog at a time. OnPlay chooses between the
 * guide run, a car trial, selecting a locked car and spending a life, then fades in a black mask
 * and a loading page before it loads the "Game" scene.
 */
using UnityEngine;

public class StoreMenuControl : MonoBehaviour {
	
	/// <summary>
	/// When true and the run is not a car trial, OnPlay needs at least one
	/// GlobalGameData.lifeCurrent and spends it; with no lives left it opens the life page instead.
	/// </summary>
	public bool isNeedAP;
	AudioManager theAudioManager;
	
	/// <summary>
	/// Full-screen overlay that iTween fades for rewards, the task overlay and scene loading;
	/// OnMaskHide and OnMaskHideAndUnlockBlockUI deactivate it again.
	/// </summary>
	public GameObject BlackMask;
	
	/// <summary>
	/// Says which panel is in front; OnBack, the swipe handler and every page opener branch on it.
	/// </summary>
	public enum PageState
	{
		Page_Root,
		Page_Vehicles,
		Page_Items,
		Page_GetCoins,
		Page_GetGameLife,
		Page_Task,
	}
	
	public GameObject PageRoot;
	public GameObject PageItems;
	public GameObject PageGetCoins;
	public GameObject PageGetGameLife;
	public GameObject PageVehicleRoot;
	/// <summary>
	/// Indexed by CurVehiclePageIndex, the same index used for UpgradeItems and, in Start, for the
	/// CarType value, so these arrays must stay in the same order.
	/// </summary>
	public GameObject[] PageVehicles;
	
	public GameObject PageLeftBtn;
	public GameObject PageRightBtn;
	
	public SpriteText YourCoinText;
	public SpriteText YourGoldCoinText;
	
	public PageState CurState;
	public int CurVehiclePageIndex;
	public int preVehiclePageIndex;
	/// <summary>
	/// Set while a vehicle or panel slide is running and cleared by the After* callbacks; most
	/// handlers return early while it is true.
	/// </summary>
	public bool isMovingPage;
	
	public UpgradeItemLogic[] UpgradeItems;
	public GameObject TaskMan;
	
	/// <summary>
	/// State saved by OnMission and restored by OnBack when the task overlay closes.
	/// </summary>
	PageState preState;
	
	/// <summary>
	/// Indexed by (int)GlobalGameData.CurrentCarType in LaterLoadGame, so it needs an entry for
	/// every car type that can be current.
	/// </summary>
	public GameObject[] LoadingPage;
	public GameObject LoadingPageText;
	
	public GameObject GoBtn;
	
	public GameObject PointActive;
	
	//game guide
	public GameObject GuideObj;
	public GameObject Guide_Focus;
	public GameObject Guide_Arrow;
	/// <summary>
	/// One dialog per guide step, indexed by GuideStep; OnPlay hides the last entry when the guide
	/// ends.
	/// </summary>
	public GameObject[] Guide_DialogStep;
	
	public GameObject TitleCam;
	public GameObject StoreCam;
	
	public TitleUIControl TitleControl;
	public GameObject VehicleLine;
	public GameObject Box;
	/// <summary>
	/// Main input gate: false from Restart until SetMovingDone is called, while a reward box opens
	/// until the mask hides, and once the game scene begins loading.
	/// </summary>
	bool IsInputValid = true;
	public CoinTextChange TotalGoldText;
	public CoinTextChange TotalCoinText;	
	/// <summary>
	/// Balances recorded by GetBox before a box opens, so OnBoxOpened can count the display up from
	/// the old value to the new one.
	/// </summary>
	int TotalGoldPre;
	int TotalCoinPre;
	public GameObject DayReward;
	
	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps an inactive store from reacting to
		// swipes and from staying on the static event.
		FingerGestures.OnFingerSwipe += FingerGestures_OnFingerSwipe;
	}
	void OnDisable()
	{
		FingerGestures.OnFingerSwipe -= FingerGestures_OnFingerSwipe;	
	}
	public UIScrollList ItemLists;
	public UIScrollList CoinLists;
	public PackedSprite Try;
	
	float mousePreX;
	/// <summary>
	/// Once set, Escape no longer calls OnBack.
	/// </summary>
	bool isGoingGameScene;
	/// <summary>
	/// Zero-based position in the store guide; only OnGuideNext advances it.
	/// </summary>
	int GuideStep;
	
	// Use this for initialization
	void Start () {
		// A saved 1 turns double coins on; any other value leaves the flag unchanged instead of
		// clearing it.
		if(PlayerPrefs.GetInt("IsHaveDoubleCoin", 0) == 1)
		{
			GlobalGameData.IsHaveDoubleCoin = true;	
		}
		
		// Brings the time scale back to normal in case the scene was entered with time paused or
		// slowed.
		if(Time.timeScale<1)
		{
			Time.timeScale = 1;	
		}
		
		GlobalGameData.CurrentCarType = (CarType)PlayerPrefs.GetInt("UsingCar", 0);
		// If the saved car is not unlocked, the saved slot is reset to 0 and the current car falls
		// back to Car7.
		if(PlayerPrefs.GetInt(GlobalGameData.GetCarName(GlobalGameData.CurrentCarType)+"_Unlocked", 0)!=1)
		{ PlayerPrefs.SetInt("UsingCar", 0); GlobalGameData.CurrentCarType = CarType.Car7;}
		
		// Both indices start on the current car's page, which relies on a car's type value
		// equalling its vehicle page index.
		CurVehiclePageIndex = preVehiclePageIndex = (int)GlobalGameData.CurrentCarType;
		// Takes the AudioManager singleton if it exists, otherwise searches the scene for an
		// object named AudioManager.
		if (theAudioManager==null) { if(AudioManager.Instance!=null){theAudioManager = AudioManager.Instance;} else{theAudioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();} } 
		print("CarType:"+preVehiclePageIndex);
		// The guide keeps running on every start until OnPlay saves StoreGuideOver as 1.
		if(PlayerPrefs.GetInt("StoreGuideOver", 0)==0)
		{
			GlobalGameData.IsStoreInGuide = true;	
		}
		else
		{
			GlobalGameData.IsStoreInGuide = false;	
		}
	}
	
	/// <summary>
	/// Called each time the store is shown: it starts the LianTiao sound, which PlayTitleBeginSound
	/// stops 0.5 s later, and leaves input off.
	/// </summary>
	public void Restart()
	{
		if (theAudioManager==null) { if(AudioManager.Instance!=null){theAudioManager = AudioManager.Instance;} else{theAudioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();} } 
		theAudioManager.PlaySound("LianTiao");
		
		if(PlayerPrefs.GetInt("StoreGuideOver", 0)==0)
		{
			GlobalGameData.IsStoreInGuide = true;	
		}
		else
		{
			GlobalGameData.IsStoreInGuide = false;	
		}
		
		// Daily reward: the first open on a new day of the year, outside the guide, grants a box.
		// Example: LastOpenDay 40 and today 41 gives a normal box at 0.6 s, the reward panel at
		// 0.5 s, and LastOpenDay becomes 41; a second open on day 41 grants nothing.
		int day = System.DateTime.Now.DayOfYear;
		System.DateTime thatDay = new System.DateTime(2012, 12, 21);
		// dayDis is zero only when today has the same day of the year as the fixed date; on that
		// day, while IsGet2012Gift is not 1, gold boxes replace the normal box.
		int dayDis = thatDay.DayOfYear - day;
		if( day != PlayerPrefs.GetInt("LastOpenDay", 0) && !GlobalGameData.IsStoreInGuide)
		{
			if(dayDis == 0 && PlayerPrefs.GetInt("IsGet2012Gift", 0) != 1)
			{
				Invoke("Get3GoldBox", 0.6f);
				Invoke("ShowLastDay", 0.5f);
				PlayerPrefs.SetInt("LastOpenDay", day);
			}
			else
			{
				Invoke("GetNormalBox", 0.6f);
				Invoke("ShowLastDay", 0.5f);
				PlayerPrefs.SetInt("LastOpenDay", day);	
			}
		}
		// In the guide, the car slot is forced to 0 and the PiLi car is locked again, so the
		// guide's play step finds a locked car; the UI stays blocked while the focus and the first
		// dialog fade in after 1 s.
		if(GlobalGameData.IsStoreInGuide)
		{
			PlayerPrefs.SetInt("UsingCar", 0);
			PlayerPrefs.SetInt(GlobalGameData.GetCarName(CarType.PiLi)+"_Unlocked", 0);
			GlobalGameData.StorePageBlockUI = true;
			Guide_Focus.SetActiveRecursively(true);
			// Alpha is set to 0 instantly, so the delayed fade that follows starts from invisible.
			iTween.ColorTo(Guide_Focus, iTween.Hash("a", 0, "time", 0));
			iTween.ColorTo(Guide_Focus, iTween.Hash("a", 1, "time", 0.5f, "delay", 1));
			
			Guide_DialogStep[0].SetActiveRecursively(true);
			iTween.ColorTo(Guide_DialogStep[0], iTween.Hash("a", 0, "time", 0));
			iTween.ColorTo(Guide_DialogStep[0], iTween.Hash("a", 1, "time", 0.5f, "delay", 1));
		}
		
		// Balances are always reread from PlayerPrefs, not kept from an earlier visit.
		GlobalGameData.TotalCoin = PlayerPrefs.GetInt("TotalCoin", 0);
		GlobalGameData.TotalGoldCoin = PlayerPrefs.GetInt("TotalGoldCoin", 0);
		
		YourCoinText.Text = ""+GlobalGameData.TotalCoin;
		YourGoldCoinText.Text = ""+GlobalGameData.TotalGoldCoin;
		
		if(CurState == PageState.Page_Root)
		{
			PageVehicleRoot.SetActiveRecursively(false);
			PageLeftBtn.SetActiveRecursively(false);
			PageRightBtn.SetActiveRecursively(false);
		}
		
		// Page indicator x is -20 + 5 * index, so page 2 puts it at -10; AfterPreVehicleHidden
		// uses the same formula.
		PointActive.transform.localPosition = new Vector3(-20 + 5*CurVehiclePageIndex, PointActive.transform.localPosition.y, PointActive.transform.localPosition.z);
		IsInputValid = false;
		Invoke("PlayTitleBeginSound", 0.5f);
	}
	
	void PlayTitleBeginSound()
	{
		AudioManager.Instance.StopSound("LianTiao");
		AudioManager.Instance.PlaySound("ChangePageEnd");
	}
	
	/// <summary>
	/// Public switches for IsInputValid, used by other components to allow or block store input.
	/// </summary>
	public void SetMovingDone()
	{
		IsInputValid = true;
	}
	public void SetMovingUnDo()
	{
		IsInputValid = false;	
	}
	
	void OnMaskHide()
	{
		BlackMask.SetActiveRecursively(false);
	}
	/// <summary>
	/// Last step of the reward sequence: hides the mask and reopens both input and the UI block.
	/// </summary>
	void OnMaskHideAndUnlockBlockUI()
	{
		BlackMask.SetActiveRecursively(false);
		IsInputValid = true;
		GlobalGameData.StorePageBlockUI = false;
	}
	
	/// <summary>
	/// The 2-second fade from 0.75 to 0.8 alpha acts as the reward timer, because its completion
	/// runs OnBoxOpened.
	/// </summary>
	public void ShowBlackMask()
	{
		BlackMask.SetActiveRecursively(true);
		iTween.ColorFrom(BlackMask, iTween.Hash("a", 0.75f));
		iTween.ColorTo(BlackMask, iTween.Hash("a", 0.8f, "time", 2, "oncomplete", "OnBoxOpened", "oncompletetarget", gameObject));
	}
	
	public void ShowLastDay()
	{
		ShowBlackMask();
		DayReward.SetActiveRecursively(true);
		
		// z -5.5 puts the panel in front; OnDayRewardHide moves it back to 5.5.
		DayReward.transform.localPosition = new Vector3(DayReward.transform.localPosition.x, DayReward.transform.localPosition.y, -5.5f);
		iTween.ColorFrom(DayReward, iTween.Hash("a", 0));
		iTween.ColorTo(DayReward, iTween.Hash("a", 1, "time", 0.5f));
		iTween.MoveFrom(DayReward, iTween.Hash("y", -40, "islocal", true));
		iTween.MoveTo(DayReward, iTween.Hash("y", -20, "islocal", true, "time", 1));
	}
	
	/// <summary>
	/// Blocks input and UI, records the saved balances, then spawns the Box prefab at (posX, 0,
	/// -5.5), sets its type and opens it; OnBoxOpened later compares the recorded balances with the
	/// saved ones.
	/// </summary>
	public void GetBox(BoxType type, float posX)
	{
		IsInputValid = false;
		GlobalGameData.StorePageBlockUI = true;
		
		TotalCoinPre = PlayerPrefs.GetInt("TotalCoin", 0);
		TotalGoldPre = PlayerPrefs.GetInt("TotalGoldCoin", 0);
		
		GameObject obj = Instantiate(Box, new Vector3(posX, 0, -5.5f), Quaternion.identity) as GameObject;
		OpenBox o = obj.GetComponent<OpenBox>();
		o.SetBoxType(type);
		o.Open(0.5f);
		o.IsMoveToCenter = false;
	}
	
	public void GetNormalBox()
	{
		// Unity's integer Random.Range excludes the maximum, so the box type value is 0 or 1.
		BoxType type = (BoxType)Random.Range(0, 2);
		GetBox(type, 0);
	}
	
	public void Get3GoldBox()
	{
		BoxType type = BoxType.BoxGold;
		// Two gold boxes side by side, at x -35 and x 35.
		GetBox(type, -35);
		GetBox(type, 35);
	}
	
	/// <summary>
	/// Runs when ShowBlackMask's fade completes: it starts hiding the mask after 1 s, reloads the
	/// totals, counts both displays up from the pre-box values and slides the reward panel down to
	/// y -40.
	/// </summary>
	void OnBoxOpened()
	{
		iTween.ColorTo(BlackMask, iTween.Hash("a", 0, "time", 0.5f, "delay", 1, "oncomplete", "OnMaskHideAndUnlockBlockUI", "oncompletetarget", gameObject));
		
		GlobalGameData.TotalCoin = PlayerPrefs.GetInt("TotalCoin", 0);
		GlobalGameData.TotalGoldCoin = PlayerPrefs.GetInt("TotalGoldCoin", 0);
		
		TotalCoinText.SetUpCount(TotalCoinPre, GlobalGameData.TotalCoin);
		TotalGoldText.SetUpCount(TotalGoldPre, GlobalGameData.TotalGoldCoin);
		
		iTween.MoveTo(DayReward, iTween.Hash("y", -40, "islocal", true, "time", 0.5f));
		iTween.ColorTo(DayReward, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "OnDayRewardHide", "oncompletetarget", gameObject));
	}
	void OnDayRewardHide()
	{
		DayReward.SetActiveRecursively(false);
		DayReward.transform.localPosition = new Vector3(DayReward.transform.localPosition.x, DayReward.transform.localPosition.y, 5.5f);
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape acts as the back button except while the game scene is loading.
			if(!isGoingGameScene) OnBack();	
		}
		// Counts the guide cooldown down to zero, clamping it there; OnGuideNext does nothing
		// while it is above zero.
		if(GuideStepCD>0)
		{
			GuideStepCD -= Time.deltaTime;
			GuideStepCD = Mathf.Max(0, GuideStepCD);
		}
	}
	float GuideStepCD;
	void FingerGestures_OnFingerSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
	{
		// Swipes are dropped when input is off, or when the UI is blocked outside the guide;
		// during the guide a blocked UI does not stop them, and OnPageLeft and OnPageRight decide
		// instead.
		if(!IsInputValid || (!GlobalGameData.IsStoreInGuide && GlobalGameData.StorePageBlockUI))
		{ return; }
		
		if(direction == FingerGestures.SwipeDirection.Left)
		{
			if(CurState == PageState.Page_Root)
			{ return; }
			OnPageLeft();
		}
		else if(direction == FingerGestures.SwipeDirection.Right)
		{
			if(CurState == PageState.Page_Root)
			{ return; }
			OnPageRight();	
		}
	}
	
	/// <summary>
	/// Hands control back to the title screen, hides the vehicle line and switches store input off.
	/// </summary>
	void OnEnd()
	{
		TitleControl.ReStart();
		VehicleLine.SetActiveRecursively(false);
		SetMovingUnDo();
	}
	
	void OnBack()
	{
		if(GlobalGameData.IsStoreInGuide){ return; }
		// A blocked UI allows back only from the task overlay, which sets that block itself.
		if(GlobalGameData.StorePageBlockUI && CurState != PageState.Page_Task){ return; }
		if(isMovingPage){ return; }
		if(!IsInputValid){ return; }
		
		// Root page: the mask fades to opaque and OnEnd runs when it completes.
		if(CurState == PageState.Page_Root)
		{
			BlackMask.SetActiveRecursively(true);
			iTween.ColorTo(BlackMask, iTween.Hash("a", 1, "time", 0.5f, "oncomplete", "OnEnd", "oncompletetarget", gameObject));
		}
		else if(CurState == PageState.Page_Vehicles)
		{
			// From the vehicle pages, back does nothing while the title's TitleAll object is
			// active.
			if(TitleControl.TitleAll.gameObject.active){ return; }
			OnEnd();
			AudioManager.Instance.PlaySound("PlainSlide");
		}
		else if(CurState == PageState.Page_Items)
		{
			// Each panel slides down to y -300 while the vehicle root eases back to y 0, and the
			// arrows and Go button return; the completion callback clears isMovingPage.
			isMovingPage = true;
			iTween.MoveTo(PageItems, iTween.Hash("y", -300, "time", 1, "oncomplete", "AfterPageItemsHidden", "oncompletetarget", gameObject));
			iTween.MoveTo(PageVehicleRoot, iTween.Hash("y", 0, "time", 1, "easetype", iTween.EaseType.easeOutBack));
			PageLeftBtn.SetActiveRecursively(true);
			PageRightBtn.SetActiveRecursively(true);
			if(GoBtn!=null)
			{ GoBtn.SetActiveRecursively(true); }
			CurState = PageState.Page_Vehicles;
			AudioManager.Instance.PlaySound("PlainSlide");
		}
		else if(CurState == PageState.Page_GetCoins)
		{
			isMovingPage = true;
			iTween.MoveTo(PageGetCoins, iTween.Hash("y", -300, "time", 1, "oncomplete", "AfterPageGetCoinsHidden", "oncompletetarget", gameObject));
			iTween.MoveTo(PageVehicleRoot, iTween.Hash("y", 0, "time", 1, "easetype", iTween.EaseType.easeOutBack));
			PageLeftBtn.SetActiveRecursively(true);
			PageRightBtn.SetActiveRecursively(true);
			if(GoBtn!=null)
			{ GoBtn.SetActiveRecursively(true); }
			CurState = PageState.Page_Vehicles;
			AudioManager.Instance.PlaySound("PlainSlide");
		}
		else if(CurState == PageState.Page_GetGameLife)
		{
			isMovingPage = true;
			iTween.MoveTo(PageGetGameLife, iTween.Hash("y", -300, "time", 1, "oncomplete", "AfterPageItemsHidden", "oncompletetarget", gameObject));
			iTween.MoveTo(PageVehicleRoot, iTween.Hash("y", 0, "time", 1, "easetype", iTween.EaseType.easeOutBack));
			PageLeftBtn.SetActiveRecursively(true);
			PageRightBtn.SetActiveRecursively(true);
			if(GoBtn!=null)
			{ GoBtn.SetActiveRecursively(true); }
			CurState = PageState.Page_Vehicles;
			AudioManager.Instance.PlaySound("PlainSlide");
		}
		else if(CurState == PageState.Page_Task)
		{
			// Closing the task overlay restores the saved state, hides TaskMan, lifts the block
			// and fades the mask out.
			CurState = preState;
			TaskMan.SetActiveRecursively(false);
			GlobalGameData.StorePageBlockUI = false;
			iTween.ColorTo(BlackMask, iTween.Hash("a", 0, "time", 0.2f, "oncomplete", "OnMaskHide", "oncompletetarget", gameObject));
		}
	}
	
	void AfterVehicleHidden()
	{
		PageVehicleRoot.SetActiveRecursively(false);
		isMovingPage = false;
	}
	void AfterPageItemsHidden()
	{
		PageItems.SetActiveRecursively(false);
		isMovingPage = false;
	}
	void AfterPageGetCoinsHidden()
	{
		isMovingPage = false;
	}
	
	void OnVehicles()
	{
		// Slides the root page out to x -300 and brings the first vehicle page in from x 200,
		// resetting both indices to 0.
		if(isMovingPage || CurState == PageState.Page_Task || GlobalGameData.IsStoreInGuide || !IsInputValid){ return; }
		iTween.MoveTo(PageRoot, iTween.Hash("x", -300, "time", 1));
		PageVehicles[0].SetActiveRecursively(true);
		iTween.Stop(PageVehicles[0]);
		iTween.MoveFrom(PageVehicles[0], iTween.Hash("x", 200));
		iTween.MoveTo(PageVehicles[0], iTween.Hash("x", 0, "time", 1));
		CurState = PageState.Page_Vehicles;
		CurVehiclePageIndex = preVehiclePageIndex = 0;
		PageLeftBtn.SetActiveRecursively(true);
		PageRightBtn.SetActiveRecursively(true);
		AudioManager.Instance.PlaySound("PlainSlide");
	}
	void OnGetGameLife()
	{
		// The check order makes a repeat press, an open overlay, the guide, disabled input, a
		// blocked UI or a running slide each end the call.
		if(CurState == PageState.Page_GetGameLife || CurState == PageState.Page_Task || GlobalGameData.IsStoreInGuide || !IsInputValid){ return; }
		if(GlobalGameData.StorePageBlockUI){ return; }
		if(isMovingPage){ return; }
		//show go button
		if(!(UpgradeItems[CurVehiclePageIndex]).IsUnlocked && GoBtn!=null)
		{ GoBtn.SetActiveRecursively(true); }
		
		 
		//prepare
		iTween.MoveTo(PageVehicleRoot, iTween.Hash("y", 200, "time", 0.8f, "easetype", iTween.EaseType.easeInBack));
		iTween.MoveTo(PageGetCoins, iTween.Hash("y", -300, "time", 1));
		iTween.MoveTo(PageItems, iTween.Hash("y", -300, "time", 1));
		
		PageGetGameLife.SetActiveRecursively(true);
		
		// Coming from the vehicle pages, the panel waits 0.5 s so the vehicle root, which leaves
		// over 0.8 s, starts moving first; coming from another panel it moves at once.
		if(CurState == PageState.Page_Vehicles)
		{
			iTween.MoveTo(PageGetGameLife, iTween.Hash("y", 0, "time", 1, "delay",0.5f));
		}
		else
		{
			iTween.MoveTo(PageGetGameLife, iTween.Hash("y", 0, "time", 1));
		}
		CurState = PageState.Page_GetGameLife;
		ItemLists.ScrollListTo(0);
		PageLeftBtn.SetActiveRecursively(false);
		PageRightBtn.SetActiveRecursively(false);
		AudioManager.Instance.PlaySound("PlainSlide");
	}
	
	void OnItems()
	{
		// Same pattern as OnGetGameLife, except that the Go button is always hidden and the panel
		// stops at y 3.5.
		if(CurState == PageState.Page_Items || CurState == PageState.Page_Task || GlobalGameData.IsStoreInGuide || !IsInputValid){ return; }
		if(GlobalGameData.StorePageBlockUI){ return; }
		if(isMovingPage){ return; }
		if(GoBtn!=null)
		{ GoBtn.SetActiveRecursively(false); }
		
		//prepare
		iTween.MoveTo(PageVehicleRoot, iTween.Hash("y", 200, "time", 0.8f, "easetype", iTween.EaseType.easeInBack));
		iTween.MoveTo(PageGetCoins, iTween.Hash("y", -300, "time", 1));
		iTween.MoveTo(PageGetGameLife, iTween.Hash("y", -300, "time", 1));
		
		PageItems.SetActiveRecursively(true);
		
		if(CurState == PageState.Page_Vehicles)
		{
			iTween.MoveTo(PageItems, iTween.Hash("y", 3.5f, "time", 1, "delay",0.5f));
		}
		else
		{
			iTween.MoveTo(PageItems, iTween.Hash("y", 3.5f, "time", 1));
		}
		CurState = PageState.Page_Items;
		ItemLists.ScrollListTo(0);
		PageLeftBtn.SetActiveRecursively(false);
		PageRightBtn.SetActiveRecursively(false);
		AudioManager.Instance.PlaySound("PlainSlide");
	}
	
	void OnGetCoins()
	{
		// Same pattern as OnGetGameLife, with the coins panel stopping at y 3.5 and the coin list
		// scrolled to its start.
		if(CurState == PageState.Page_GetCoins || CurState == PageState.Page_Task || GlobalGameData.IsStoreInGuide || !IsInputValid){ return; }
		if(isMovingPage){ return; }
		if(GlobalGameData.StorePageBlockUI){ return; }
		//show go button
		if(!(UpgradeItems[CurVehiclePageIndex]).IsUnlocked && GoBtn!=null)
		{ GoBtn.SetActiveRecursively(true); }
		
		//prepare
		iTween.MoveTo(PageVehicleRoot, iTween.Hash("y", 200, "time", 0.8f, "easetype", iTween.EaseType.easeInBack));
		iTween.MoveTo(PageItems, iTween.Hash("y", -300, "time", 1));
		iTween.MoveTo(PageGetGameLife, iTween.Hash("y", -300, "time", 1));
		
		PageGetCoins.SetActiveRecursively(true);
		
		if(CurState == PageState.Page_Vehicles)
		{
			iTween.MoveTo(PageGetCoins, iTween.Hash("y", 3.5f, "time", 1, "delay",0.5f));
		}
		else
		{
			iTween.MoveTo(PageGetCoins, iTween.Hash("y", 3.5f, "time", 1));
		}
		CurState = PageState.Page_GetCoins;
		CoinLists.ScrollListTo(0);
		PageLeftBtn.SetActiveRecursively(false);
		PageRightBtn.SetActiveRecursively(false);
		AudioManager.Instance.PlaySound("PlainSlide");
	}
	
	/// <summary>
	/// Old page slides from x 0 to preMoveTo in 0.55 s while the new one comes from -preMoveTo to 0
	/// in 0.5 s; with -150, the old page exits to -150 and the new one enters from 150. The longer
	/// exit makes AfterPreVehicleHidden fire after the new page has arrived.
	/// </summary>
	void ShowVehichlePage(GameObject preObj, GameObject curObj, float preMoveTo)
	{
		isMovingPage = true;
		// Stopping running tweens first keeps an earlier slide from fighting this one.
		iTween.Stop(preObj);
		iTween.MoveFrom(preObj, iTween.Hash("x", 0));
		iTween.MoveTo(preObj, iTween.Hash("x", preMoveTo, "easetype", iTween.EaseType.easeInOutSine, "time", 0.55f, "oncomplete", "AfterPreVehicleHidden", "oncompletetarget", gameObject));
		curObj.SetActiveRecursively(true);
		iTween.Stop(curObj);
		iTween.MoveFrom(curObj, iTween.Hash("x", -preMoveTo));
		iTween.MoveTo(curObj, iTween.Hash("x", 0, "easetype", iTween.EaseType.easeInOutSine, "time", 0.5f));
	}
	
	/// <summary>
	/// End of a vehicle slide: hides the page that left, allows input again and moves the indicator
	/// to the new index.
	/// </summary>
	void AfterPreVehicleHidden()
	{
		PageVehicles[preVehiclePageIndex].SetActiveRecursively(false);
		isMovingPage = false;
		PointActive.transform.localPosition = new Vector3(-20 + 5*CurVehiclePageIndex, PointActive.transform.localPosition.y, PointActive.transform.localPosition.z);
	}
	
	void OnPageLeft()
	{
		if(isMovingPage){ return; }
		
		if(!IsInputValid){ return; }
		
		// In the guide only page 0 at step 2 lets a left page go through, and it advances the
		// guide first; anything else returns.
		if(GlobalGameData.IsStoreInGuide)
		{
			if(CurVehiclePageIndex == 0 && GuideStep == 2)
			{
				OnGuideNext();	
			}
			else return;
		}
		if(CurState == PageState.Page_Vehicles)
		{
			preVehiclePageIndex = CurVehiclePageIndex;
			
			CurVehiclePageIndex ++;
			// Wraps forward, so with five pages index 4 goes to 0.
			if(CurVehiclePageIndex >= PageVehicles.Length){ CurVehiclePageIndex = 0; }
			
			ShowVehichlePage(PageVehicles[preVehiclePageIndex], PageVehicles[CurVehiclePageIndex], -150);
			AudioManager.Instance.PlaySound("PlainSlide");
		}
	}
	
	void OnPageRight()
	{
		// Right page changes are always refused during the guide.
		if(GlobalGameData.IsStoreInGuide){ return; }
		if(!IsInputValid){ return; }
		if(isMovingPage){ return; }
		
		if(CurState == PageState.Page_Vehicles)
		{
			preVehiclePageIndex = CurVehiclePageIndex;
			CurVehiclePageIndex --;
			// Wraps backward, so index 0 goes to the last page.
			if(CurVehiclePageIndex < 0){ CurVehiclePageIndex += PageVehicles.Length; }
			
			ShowVehichlePage(PageVehicles[preVehiclePageIndex], PageVehicles[CurVehiclePageIndex], 150);
			AudioManager.Instance.PlaySound("PlainSlide");
		}
	}
	
	void OnPlay()
	{
		if(!IsInputValid)
		{ return; }
		// In the store guide, Play only acts at step 3, which advances the guide and falls through
		// to buy the locked car, and at step 4, which ends the guide for good by saving
		// StoreGuideOver and then falls through to start a run.
		if(GlobalGameData.IsStoreInGuide)
		{
			if(GuideStep == 3)
			{
				OnGuideNext();	
				// Within the step cooldown the guide stays at step 3, and Play does nothing.
				if(GuideStep == 3){ return; }
			}
			else if(GuideStep == 4)
			{
				GlobalGameData.StorePageBlockUI = false;	
				GlobalGameData.IsStoreInGuide = false;
				PlayerPrefs.SetInt("StoreGuideOver", 1);
				Guide_DialogStep[Guide_DialogStep.Length-1].SetActiveRecursively(false);
			}
			else return;
		}
		else if(GlobalGameData.StorePageBlockUI)
		{ return; }
		
		
		// Until IsGuidePass is saved as nonzero, Play always starts the guided run with Car7 in
		// slot 0 and spends no life.
		if(PlayerPrefs.GetInt("IsGuidePass", 0) == 0)
		{
			isGoingGameScene = true;
			GlobalGameData.CurrentCarType = CarType.Car7;
			PlayerPrefs.SetInt("UsingCar", 0);
			GlobalGameData.IsInGuide = true;
			GlobalGameData.GuideCarStep = 0;
			BlackMask.SetActiveRecursively(true);
			IsInputValid = false;
			
			iTween.ColorFrom(BlackMask, iTween.Hash("a", 0));
			iTween.ColorTo(BlackMask, iTween.Hash("a", 1, "time", 0.5f, "oncomplete", "LaterLoadGame", "oncompletetarget", gameObject));
			return;
		}
		else 	GlobalGameData.IsInGuide = false;
		
		// Trials: page 4 uses CarEndTryTime and page 3 uses CarFlyTryTime, and each play spends
		// one. Example: CarFlyTryTime 2 on page 3 saves 1 and makes tryTime 2, which starts a
		// trial run.
		int tryTime = 0;
		if(CurVehiclePageIndex == 4 && PlayerPrefs.GetInt("CarEndTryTime", 0) > 0)
		{
			tryTime = PlayerPrefs.GetInt("CarEndTryTime", 0);
			PlayerPrefs.SetInt("CarEndTryTime", tryTime-1);
			GlobalGameData.IsTryingCar = true;
		}
		else if(CurVehiclePageIndex == 3 && PlayerPrefs.GetInt("CarFlyTryTime", 0) > 0)
		{
			tryTime = PlayerPrefs.GetInt("CarFlyTryTime", 0);
			PlayerPrefs.SetInt("CarFlyTryTime", tryTime-1);
			GlobalGameData.IsTryingCar = true;
		}
		else
		{
			GlobalGameData.IsTryingCar = false;
		}
		
		//if is try
		if(tryTime>0)
		{
			isGoingGameScene = true;
			(UpgradeItems[CurVehiclePageIndex]).DoSelectCar();
			GlobalGameData.IsTryingCar = true;
			BlackMask.SetActiveRecursively(true);
			iTween.ColorFrom(BlackMask, iTween.Hash("a", 0));
			iTween.ColorTo(BlackMask, iTween.Hash("a", 1, "time", 0.5f, "oncomplete", "LaterLoadGame", "oncompletetarget", gameObject));
			IsInputValid = false;
			//fadeOut
			if(AudioListener.volume>0)
			iTween.ValueTo(gameObject, iTween.Hash("from", AudioListener.volume, "to", 0, "onupdate", "OnVolumeFadeOut", "onupdatetarget", gameObject));
			AudioManager.Instance.PlaySound("ButtonClickCar");
		}
		else if(!(UpgradeItems[CurVehiclePageIndex]).IsUnlocked)
		{
			
			(UpgradeItems[CurVehiclePageIndex]).DoSelectCar();
			// A locked car with no trials left only calls DoSelectCar; the scene does not change.
			return;
		}
		else
		{
			isGoingGameScene = true;
			(UpgradeItems[CurVehiclePageIndex]).DoSelectCar();
			
			//app store version, reduce life
			if(!GlobalGameData.IsTryingCar && isNeedAP)
			{
				// Out of lives: isGoingGameScene is cleared and the life page opens instead of the
				// run.
				if(GlobalGameData.lifeCurrent<1)
				{
					//show getLife UI
					isGoingGameScene = false;
					OnGetGameLife();
					return;
				}
				
				//time update
				if(GlobalGameData.lifeCurrent >= 6)
				{
					// At 6 or more lives the saved LastTime key is deleted before one is spent.
					PlayerPrefs.DeleteKey("LastTime");	
				}
				var time = (GameLifeTimeCounter)FindObjectOfType(typeof (GameLifeTimeCounter));
				// FindObjectOfType returns null when no counter exists, so the coroutine is
				// started only if one is found.
				if(time!=null)time.StartCoroutine("IconMinus");
				
				GlobalGameData.lifeCurrent -=1;
				PlayerPrefs.SetInt("LifeCurrent", GlobalGameData.lifeCurrent);
				// When spending leaves exactly 5 lives and the network is reachable, the counter's
				// GetLastTime is called.
				if(GlobalGameData.lifeCurrent == 5 && Application.internetReachability!=NetworkReachability.NotReachable)
				{
					GameLifeTimeCounter.instance.GetLastTime();
				}
			}
			
			// The mask fades to opaque and then runs LaterLoadGame, while the audio volume is
			// tweened to 0 through OnVolumeFadeOut.
			BlackMask.SetActiveRecursively(true);
			
			iTween.ColorFrom(BlackMask, iTween.Hash("a", 0));
			iTween.ColorTo(BlackMask, iTween.Hash("a", 1, "time", 0.5f, "oncomplete", "LaterLoadGame", "oncompletetarget", gameObject));
			IsInputValid = false;
			//fadeOut
			if(AudioListener.volume>0)
			iTween.ValueTo(gameObject, iTween.Hash("from", AudioListener.volume, "to", 0, "onupdate", "OnVolumeFadeOut", "onupdatetarget", gameObject));
			AudioManager.Instance.PlaySound("ButtonClickCar");
		}
	}
	
	void OnVolumeFadeOut(float newV)
	{
		AudioListener.volume = newV;	
	}
	
	/// <summary>
	/// Shows the loading page for the current car and, once its 0.5 s fade finishes,
	/// LaterRealLoadGame loads the "Game" scene.
	/// </summary>
	void LaterLoadGame()
	{
		isGoingGameScene = true;
		LoadingPageText.SetActiveRecursively(true);
		LoadingPage[(int)GlobalGameData.CurrentCarType].SetActiveRecursively(true);
		iTween.ColorFrom(LoadingPage[(int)GlobalGameData.CurrentCarType], iTween.Hash("a", 0));
		iTween.ColorTo(LoadingPage[(int)GlobalGameData.CurrentCarType], iTween.Hash("a", 1, "time", 0.5f, "oncomplete", "LaterRealLoadGame", "oncompletetarget", gameObject));
	}
	
	void LaterRealLoadGame()
	{
		Application.LoadLevel("Game");
	}
	
	void OnMission()
	{
		if(!IsInputValid){ return; }
		
		if(GlobalGameData.StorePageBlockUI){ return; }
		
		if(GlobalGameData.IsStoreInGuide){ return; }
		
		// Opens the task overlay: saves the state, dims the mask to 0.9 and slides TaskMan to x 0;
		// the UI block it sets stops other handlers until OnBack closes it.
		preState = CurState;
		CurState = PageState.Page_Task;
		BlackMask.SetActiveRecursively(true);
		iTween.ColorTo(BlackMask, iTween.Hash("a", 0.9f, "time", 0.3f));
		TaskMan.SetActiveRecursively(true);
		GlobalGameData.StorePageBlockUI = true;
		iTween.MoveTo(TaskMan, iTween.Hash("x", 0, "time", 0.5f));
	}
	
	void OnGuideNext()
	{
		// The 1.2 s cooldown drops repeated presses, so one tap cannot skip several steps.
		if(GuideStepCD>0){ return; }
		switch(GuideStep)
		{
		case 0:
			// Step 0 moves the focus to y -18 and stretches it to y scale 2.4; step 1 fades it
			// out, and steps 2 and 3 change only the dialogs.
			iTween.MoveTo(Guide_Focus, iTween.Hash("y", -18, "easetype", iTween.EaseType.easeInOutSine, "time", 1, "islocal", true));
			iTween.ScaleTo(Guide_Focus, iTween.Hash("y", 2.4f, "easetype", iTween.EaseType.easeInOutSine, "time", 1, "islocal", true));
			break;
		case 1:
			iTween.ColorTo(Guide_Focus, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "OnGuideFocusHide", "oncompletetarget", gameObject));
			break;
		case 2:
			break;
		case 3:
			//press play button
			break;
		}
		GuideStepCD = 1.2f;
		print(GuideStep);
		GuideStep ++;
		
		// GuideStep - 1 is the dialog being left; once GuideStep reaches the number of dialogs, no
		// new one is shown.
		iTween.ColorTo(Guide_DialogStep[GuideStep-1], iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "OnGuideStepHide", "oncompletetarget", gameObject));
		if(GuideStep >= Guide_DialogStep.Length){ return; }
		Guide_DialogStep[GuideStep].SetActiveRecursively(true);
		iTween.ColorFrom(Guide_DialogStep[GuideStep], iTween.Hash("a", 0, "time", 0));
		iTween.ColorTo(Guide_DialogStep[GuideStep], iTween.Hash("a", 0, "time", 0));
		iTween.ColorTo(Guide_DialogStep[GuideStep], iTween.Hash("a", 1, "time", 0.5f, "delay", 1f));
	}
	
	void OnGuideStepHide()
	{
		 // Uses GuideStep as it is when the 0.5 s fade ends; the 1.2 s cooldown keeps GuideStep
		 // from advancing again first, so the right dialog is hidden.
		 Guide_DialogStep[GuideStep-1].SetActiveRecursively(false);
	}
	void OnGuideFocusHide()
	{
		Guide_Focus.SetActiveRecursively(false);
	}
}

/*
 * Drives one car's entry on a store screen: it shows the car's description and three upgrade rows,
 * tracks star levels, handles unlock purchases and selecting the car as the one in use. Star
 * limits, default levels, prices and currency per row come from the AllSkillInfo.AllSkills table,
 * and saved levels in PlayerPrefs override them in Start. OnEnable reloads the unlock, trial and
 * in-use state from PlayerPrefs each time the item becomes active. Every purchase goes through
 * CheckIsMoneyEnough or CheciIsGoldEnough, deducts from GlobalGameData, saves the new total, and
 * ends with SetStar redrawing the rows. GlobalGameData.StorePageBlockUI, set while the info page
 * is open, makes the purchase and reset handlers return early.
 */
using UnityEngine;

public class UpgradeItemLogic : MonoBehaviour {

	/// <summary>
	/// Chooses the currency for UnlockPrice: true charges TotalGoldCoin, false charges TotalCoin.
	/// It also picks the coin icon's animation and placement in OnEnable.
	/// </summary>
	public bool		IsGold;
	public int      UnlockPrice             = 10000;

	public PackedSprite CoinIcon;
	
	/// <summary>
	/// Level and limit defaults for the three rows. SetUpgradeDesc overwrites them from the skill
	/// table, and Start may then replace the levels with saved values.
	/// </summary>
	int             Upgrade1StarCount       = 0;
    int             Upgrade1StarMax         = 3;
	int             Upgrade2StarCount       = 0;
	int             Upgrade2StarMax         = 3;
	int             Upgrade3StarCount       = 0;
    int             Upgrade3StarMax         = 3;
    /// <summary>
    /// When set to 2, Start hides the third row by scaling it to zero. SetUpgradeDesc also skips
    /// the third skill description.
    /// </summary>
    public int      UpgradeCount            = 3;

	public StarLogic Upgrade1Stars;
	public StarLogic Upgrade2Stars;
	public StarLogic Upgrade3Stars;

	public UpgradeBtnLogic Upgrade1Btn;
	public UpgradeBtnLogic Upgrade2Btn;
    public UpgradeBtnLogic Upgrade3Btn;

    /// <summary>
    /// Row index into AllSkillInfo.AllSkills and the source of UpgradeCarName. That name prefixes
    /// every per-car PlayerPrefs key used here.
    /// </summary>
    public CarType UpgradeCarType               = CarType.Car7;
    public string UpgradeCarName;
	/// <summary>
	/// SetUpgradeDesc fills indices 0 to 4 of each array from table columns 3 to 7, so each array
	/// needs at least five slots. Entry n is the cost of going from level n to level n + 1.
	/// </summary>
	public int[]   Upgrade1Price;
    public int[]   Upgrade2Price;
    public int[]  Upgrade3Price;
    
	public CoinTextChange TotalCoinText;
	public CoinTextChange TotalGoldCoinText;

	/// <summary>
	/// Marker whose z position shows whether this car is in use: -0.31 when it is the current car,
	/// 1 when it is not.
	/// </summary>
	public GameObject Using;

	public GameObject BuyBtn;
    public SpriteText   PriceText;
	public GameObject Go;
	public GameObject LockIcon;
	public bool       IsUnlocked                = false;
	public GameObject IconMask;
	public GameObject UpgradeBtn1;
	public GameObject UpgradeBtn2;
    public GameObject UpgradeBtn3;
    public GameObject[] Upgrades;
    public SpriteText[] SkillDesc1;
    public SpriteText[] SkillDesc2;
    public SpriteText[] SkillDesc3;
    public SpriteText[] CarDesc;
    public PackedSprite[] Coins;
    public GameObject   InfoPage;
    public GameObject   InfoIcon;
    /// <summary>
    /// True while the info page is open or still fading out. Update only watches for the closing
    /// click while this is set.
    /// </summary>
    bool        isShowingInfoPage;
    /// <summary>
    /// Lets OnEnable skip the lock, price and trial display the first time. Unity calls OnEnable
    /// before Start, so that first pass comes before Start has set up the item.
    /// </summary>
    bool        isFirstTimeEnable = true;

    public PackedSprite Try;

    void Start()
    {
        // During the guide the current car is forced to this type before the comparison further
        // down, which deactivates every non-matching item.
        if (GlobalGameData.IsStoreInGuide)
        {
            GlobalGameData.CurrentCarType = CarType.Car7;
        }
        if (UpgradeCount == 2)
        {
            Upgrades[2].transform.localScale = new Vector3(0, 0, 0);
        }
        // Must run before the PlayerPrefs reads below. It resets the star counts to the table
        // defaults, and the saved values then replace them.
        SetUpgradeDesc();

        BuyBtn.transform.localPosition = new Vector3(BuyBtn.transform.localPosition.x, BuyBtn.transform.localPosition.y, 1);

        UpgradeCarName = GlobalGameData.GetCarName(UpgradeCarType);

        TotalCoinText = GameObject.Find("TotalCoinText").GetComponent<CoinTextChange>();
        TotalGoldCoinText = GameObject.Find("TotalGoldCoinText").GetComponent<CoinTextChange>();
        
        // The fallback of 1 is never used because HasKey is checked first. A car with no saved
        // level keeps the table default from SetUpgradeDesc.
        if (PlayerPrefs.HasKey(UpgradeCarName + "_Upgrade1"))
        {
            Upgrade1StarCount = PlayerPrefs.GetInt(UpgradeCarName + "_Upgrade1", 1);
        }
        if (PlayerPrefs.HasKey(UpgradeCarName + "_Upgrade2"))
        {
            Upgrade2StarCount = PlayerPrefs.GetInt(UpgradeCarName + "_Upgrade2", 1);
        }
        if (PlayerPrefs.HasKey(UpgradeCarName + "_Upgrade3"))
        {
            Upgrade3StarCount = PlayerPrefs.GetInt(UpgradeCarName + "_Upgrade3", 1);
        }


        // The star redraw is delayed rather than called directly. If the parent is deactivated
        // just below, Unity cancels pending Invoke calls on the disabled object.
        Invoke("SetStar", 0.2f);
        if (UpgradeCarType != GlobalGameData.CurrentCarType)
        {
            // Only the current car's item stays visible after start-up. The others are switched
            // off together with their parent.
            transform.parent.gameObject.SetActiveRecursively(false);
        }

        // An _Info value of 1 is written by OnClickInfo, so the info icon stays hidden once the
        // page has been opened.
        if (PlayerPrefs.GetInt(UpgradeCarName + "_Info", 0) == 1)
        {
            InfoIcon.transform.localScale = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Fills the description texts and loads this car's row settings from AllSkills. For a car row,
    /// column 0 of row 0 is the car description. Rows 1 to 3 each hold, per upgrade, the skill
    /// text, default level, level limit, five prices and a currency flag in column 8, where 1 means
    /// gold.
    /// </summary>
    void SetUpgradeDesc()
    {
        int i = 0;
        string txt = (string)AllSkillInfo.AllSkills[(int)UpgradeCarType, 1, 0];

        int dealLenth = 0;
        int cutCount = AllSkillInfo.CutCharacterCount;
        // A row whose level limit is 0 has no stars or button, so its text is cut with the longer
        // line length.
        if ((int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 1, 2] == 0)
        {
            cutCount = AllSkillInfo.CutCharacterCountLong;
        }
        // Splits the text into at most three lines of cutCount characters, and the third line
        // takes all the rest. With cutCount 10: 25 characters give 10, 10 and 5; 15 give 10 and 5;
        // 35 give 10, 10 and 15. Exactly 20 characters give 10, 10 and an empty third line,
        // because 20 / 10 = 2 still runs i = 2 with length 0.
        for (i = 0; i <= Mathf.Min(2, txt.Length / cutCount); i ++)
		{
			int tmpMaxRange = 0;
			if(i == 2)
			{
				tmpMaxRange = txt.Length - dealLenth;
			}
			else
			{
				// Mathf.Min keeps the substring inside the text when the last line is shorter than
				// cutCount.
				tmpMaxRange = Mathf.Min(cutCount, txt.Length - dealLenth);
			}
			SkillDesc1[i].Text = txt.Substring(dealLenth, tmpMaxRange);
			dealLenth += cutCount;
		}


        dealLenth = 0;
        cutCount = AllSkillInfo.CutCharacterCount;
        if ((int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 2, 2] == 0)
        {
            cutCount = AllSkillInfo.CutCharacterCountLong;
        }
        txt = (string)AllSkillInfo.AllSkills[(int)UpgradeCarType, 2, 0];
		for (i = 0; i <= Mathf.Min(2, txt.Length / cutCount); i ++)
		{
			int tmpMaxRange = 0;
			if(i == 2)
			{
				tmpMaxRange = txt.Length - dealLenth;
			}
			else
			{
				tmpMaxRange = Mathf.Min(cutCount, txt.Length - dealLenth);
			}
			SkillDesc2[i].Text = txt.Substring(dealLenth, tmpMaxRange);
			dealLenth += cutCount;
		}

        // The third skill text is only split when the item has three rows. The star and price
        // loading below reads row 3 either way.
        if (UpgradeCount == 3)
        {
            dealLenth = 0;
            cutCount = AllSkillInfo.CutCharacterCount;
            if ((int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 3, 2] == 0)
            {
                cutCount = AllSkillInfo.CutCharacterCountLong;
            }
            txt = (string)AllSkillInfo.AllSkills[(int)UpgradeCarType, 3, 0];
            for (i = 0; i <= Mathf.Min(2, txt.Length / cutCount); i++)
            {
                int tmpMaxRange = 0;
                if (i == 2)
                {
                    tmpMaxRange = txt.Length - dealLenth;
                }
                else
                {
                    tmpMaxRange = Mathf.Min(cutCount, txt.Length - dealLenth);
                }
                SkillDesc3[i].Text = txt.Substring(dealLenth, tmpMaxRange);
                dealLenth += cutCount;
            }
        }

        txt = (string)AllSkillInfo.AllSkills[(int)UpgradeCarType, 0, 0];
        int cutCountInstrict = AllSkillInfo.TitleCutCharacterCount;
        // The car description uses up to three lines of TitleCutCharacterCount characters. When
        // CarDesc has at most two labels, the second line takes everything after the first,
        // however long it is.
        if (txt.Length <= cutCountInstrict)
        {
            CarDesc[0].Text = txt;
        }
        else if (txt.Length <= cutCountInstrict * 2 || CarDesc.Length <= 2)
        {
            CarDesc[0].Text = txt.Substring(0, cutCountInstrict);
            CarDesc[1].Text = txt.Substring(cutCountInstrict, txt.Length - cutCountInstrict);
        }
        else
        {
            CarDesc[0].Text = txt.Substring(0, cutCountInstrict);
            CarDesc[1].Text = txt.Substring(cutCountInstrict, cutCountInstrict);
            CarDesc[2].Text = txt.Substring(cutCountInstrict * 2, txt.Length - cutCountInstrict * 2);
        }

        // These reads replace any level set before. Start depends on calling this method before it
        // applies the saved levels.
        Upgrade1StarCount = (int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 1, 1];
        Upgrade1StarMax = (int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 1, 2];
        Upgrade2StarCount = (int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 2, 1];
        Upgrade2StarMax = (int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 2, 2];
        Upgrade3StarCount = (int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 3, 1];
        Upgrade3StarMax = (int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 3, 2];

        for (i = 0; i <= 4; i++)
        {
            Upgrade1Price[i] = (int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 1, 3 + i];
            Upgrade2Price[i] = (int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 2, 3 + i];
            Upgrade3Price[i] = (int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 3, 3 + i];
        }

        // Currency flag per row: animation 1 shows the gold coin icon, anything else the normal
        // coin. The same flag picks the wallet in DoUpgrade1 to DoUpgrade3.
        if ((int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 1, 8] == 1)
        {
            Coins[0].PlayAnim(1);
        }
        else
        {
            Coins[0].PlayAnim(0);
        }
        if ((int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 2, 8] == 1)
        {
            Coins[1].PlayAnim(1);
        }
        else
        {
            Coins[1].PlayAnim(0);
        }
        if ((int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 3, 8] == 1)
        {
            Coins[2].PlayAnim(1);
        }
        else
        {
            Coins[2].PlayAnim(0);
        }
    }

	/// <summary>
	/// Runs each time the item is activated. It reloads the speed bonuses, works out which car is
	/// in use and whether this one is owned, then sets up buttons, price and trial display to
	/// match.
	/// </summary>
	void OnEnable()
	{
        // Each car's speed bonus defaults to 1 when nothing is saved. AddSpeed raises these values
        // and saves them under the same keys.
        GlobalGameData.addSpeedCar7 = PlayerPrefs.GetFloat("addSpeedCar7", 1);
        GlobalGameData.addSpeedPiLi = PlayerPrefs.GetFloat("addSpeedPiLi", 1);
        GlobalGameData.addSpeedMuscle = PlayerPrefs.GetFloat("addSpeedMuscle", 1);
        GlobalGameData.addSpeedFly = PlayerPrefs.GetFloat("addSpeedFly", 1);
        GlobalGameData.addSpeedEnd = PlayerPrefs.GetFloat("addSpeedEnd", 1);
        GlobalGameData.addSpeedLBJN = PlayerPrefs.GetFloat("addSpeedLBJN", 1);
        GlobalGameData.addSpeedBat = PlayerPrefs.GetFloat("addSpeedBat", 1);
        GlobalGameData.addSpeedTank = PlayerPrefs.GetFloat("addSpeedTank", 1);
        GlobalGameData.addSpeedLast = PlayerPrefs.GetFloat("addSpeedLast", 1);

        Invoke("SetStar", 0.1f);
		// If the saved in-use car has no _Unlocked flag of 1, the selection falls back to Car7.
		// This stops a car that is not owned, for example after DoReset, from staying in use.
		GlobalGameData.CurrentCarType = (CarType)PlayerPrefs.GetInt("UsingCar", (int)CarType.Car7);

        if (PlayerPrefs.GetInt(GlobalGameData.GetCarName(GlobalGameData.CurrentCarType) + "_Unlocked", 0) != 1)
        {
            PlayerPrefs.SetInt("UsingCar", 0);
            GlobalGameData.CurrentCarType = CarType.Car7;
        }

		if(UpgradeCarType == GlobalGameData.CurrentCarType)
		{
			Using.transform.localPosition = new Vector3(Using.transform.localPosition.x, Using.transform.localPosition.y, -0.31f);
		}
		else
		{
			Using.transform.localPosition = new Vector3(Using.transform.localPosition.x, Using.transform.localPosition.y, 1f);
		}
        // Car7 always counts as unlocked; every other car needs a saved _Unlocked value other than
        // 0.
        if (PlayerPrefs.GetInt(UpgradeCarName + "_Unlocked", 0) == 0 && UpgradeCarType != CarType.Car7)
        {
            IsUnlocked = false;
        }
        else
        {
            IsUnlocked = true;
        }
        // Locked cars hide their upgrade buttons by zero scale. UpgradeBtn3 may be unassigned on
        // two-row items, hence the null checks.
        if (IsUnlocked)
        {
            UpgradeBtn1.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            UpgradeBtn2.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            if(UpgradeBtn3 != null)
                UpgradeBtn3.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        }
        else
        {
            UpgradeBtn1.transform.localScale = new Vector3(0, 0, 0);
            UpgradeBtn2.transform.localScale = new Vector3(0, 0, 0);
            if (UpgradeBtn3 != null)
                UpgradeBtn3.transform.localScale = new Vector3(0, 0, 0);
        }

        if (isFirstTimeEnable)
        {
            isFirstTimeEnable = false;
        }
        else
        {
            int tryCarTime = 0;
            // Only the End and Fly cars read a saved trial count. Any positive count makes the car
            // act as unlocked below, even when it has not been bought.
            if (UpgradeCarType == CarType.End && PlayerPrefs.GetInt("CarEndTryTime", 0) > 0)
            {
                tryCarTime = PlayerPrefs.GetInt("CarEndTryTime", 0);
            }
            else if (UpgradeCarType == CarType.Fly && PlayerPrefs.GetInt("CarFlyTryTime", 0) > 0)
            {
                tryCarTime = PlayerPrefs.GetInt("CarFlyTryTime", 0);
            }
            // The locked state applies only when there is no trial, no saved unlock and the car is
            // not Car7. It shows the price, the lock icon and the coin icon for the chosen
            // currency, and hides Go and Try.
            if (tryCarTime == 0 && PlayerPrefs.GetInt(UpgradeCarName + "_Unlocked", 0) == 0 && UpgradeCarType != CarType.Car7)
            {
                IsUnlocked = false;
                PriceText.Text = UnlockPrice.ToString();
                PriceText.GetComponent<Renderer>().enabled = true;
                for (int i = 0; i < PriceText.transform.childCount; i++)
                {
                    PriceText.transform.GetChild(i).GetComponent<Renderer>().enabled = true;
                }
                LockIcon.GetComponent<Renderer>().enabled = true;
                Go.GetComponent<Renderer>().enabled = false;
                Try.GetComponent<Renderer>().enabled = false;
                if (IsGold)
                {
                    CoinIcon.PlayAnim(1);
                    CoinIcon.transform.localScale = new Vector3(0.75f, 0.65f, 1.5f);
                    CoinIcon.transform.localPosition = new Vector3(-13.2f, -2f, -0.1f);
                }
                else
                {
                    CoinIcon.PlayAnim(0);
                    CoinIcon.transform.localScale = new Vector3(0.55f, 0.5f, 1f);
                    CoinIcon.transform.localPosition = new Vector3(-15.2f, -2f, -0.1f);
                }
            }
            else
            {
                // A car on trial also gets IsUnlocked set to true here, so DoSelectCar and the
                // upgrade handlers treat it as owned.
                IsUnlocked = true;
                PriceText.GetComponent<Renderer>().enabled = false;
                for (int i = 0; i < PriceText.transform.childCount; i++)
                {
                    PriceText.transform.GetChild(i).GetComponent<Renderer>().enabled = false;
                }
                LockIcon.GetComponent<Renderer>().enabled = false;
                if (tryCarTime > 0)
                {
                    // Try frame 1 is used for a count of 2 or more and frame 0 for exactly 1, and
                    // Go is hidden while a trial is active.
                    if (tryCarTime >= 2)
                    {
                        Try.DoAnim(1);
                    }
                    else
                    {
                        Try.DoAnim(0);
                    }
                    Try.GetComponent<Renderer>().enabled = true;
                    Go.GetComponent<Renderer>().enabled = false;
                }
                else
                {
                    Try.GetComponent<Renderer>().enabled = false;
                    Go.GetComponent<Renderer>().enabled = true;
                }
            }
        }

	}

	/// <summary>
	/// Adds one to the speed bonus of this item's car type and saves it, unless the bonus is
	/// already above addSpeedMax - 1. With addSpeedMax 5, a bonus of 4 rises to 5, and at 5 the
	/// check 5 &gt; 4 returns without change. Car types not listed here are left unchanged. Only
	/// DoUpgrade3 calls it, after payment.
	/// </summary>
	void AddSpeed()
	{
        if (UpgradeCarType == CarType.Car7)
        {
            if (GlobalGameData.addSpeedCar7 > GlobalGameData.addSpeedMax - 1f) return;
            GlobalGameData.addSpeedCar7 += 1;
            PlayerPrefs.SetFloat("addSpeedCar7", GlobalGameData.addSpeedCar7);
        }
        else if (UpgradeCarType == CarType.PiLi)
        {
            if (GlobalGameData.addSpeedPiLi > GlobalGameData.addSpeedMax - 1f) return;
            GlobalGameData.addSpeedPiLi += 1;
            PlayerPrefs.SetFloat("addSpeedPiLi", GlobalGameData.addSpeedPiLi);
        }
        else if (UpgradeCarType == CarType.Muscle)
        {
            if (GlobalGameData.addSpeedMuscle > GlobalGameData.addSpeedMax - 1f) return;
            GlobalGameData.addSpeedMuscle += 1;
            PlayerPrefs.SetFloat("addSpeedMuscle", GlobalGameData.addSpeedMuscle);
        }
        else if (UpgradeCarType == CarType.Fly)
        {
            if (GlobalGameData.addSpeedFly > GlobalGameData.addSpeedMax - 1f) return;
            GlobalGameData.addSpeedFly += 1;
            PlayerPrefs.SetFloat("addSpeedFly", GlobalGameData.addSpeedFly);
        }
        else if (UpgradeCarType == CarType.End)
        {
            if (GlobalGameData.addSpeedEnd > GlobalGameData.addSpeedMax - 1f) return;
            GlobalGameData.addSpeedEnd += 1;
            PlayerPrefs.SetFloat("addSpeedEnd", GlobalGameData.addSpeedEnd);
        }
        else if (UpgradeCarType == CarType.LBJN)
        {
            if (GlobalGameData.addSpeedLBJN > GlobalGameData.addSpeedMax - 1f) return;
            GlobalGameData.addSpeedLBJN += 1;
            PlayerPrefs.SetFloat("addSpeedLBJN", GlobalGameData.addSpeedLBJN);
        }
        else if (UpgradeCarType == CarType.Bat)
        {
            if (GlobalGameData.addSpeedBat > GlobalGameData.addSpeedMax - 1f) return;
            GlobalGameData.addSpeedBat += 1;
            PlayerPrefs.SetFloat("addSpeedBat", GlobalGameData.addSpeedBat);
        }
        else if (UpgradeCarType == CarType.Tank)
        {
            if (GlobalGameData.addSpeedTank > GlobalGameData.addSpeedMax - 1f) return;
            GlobalGameData.addSpeedTank += 1;
            PlayerPrefs.SetFloat("addSpeedTank", GlobalGameData.addSpeedTank);
        }
        else if (UpgradeCarType == CarType.Last)
        {
            if (GlobalGameData.addSpeedLast > GlobalGameData.addSpeedMax - 1f) return;
            GlobalGameData.addSpeedLast += 1;
            PlayerPrefs.SetFloat("addSpeedLast", GlobalGameData.addSpeedLast);
        }
    }

    /// <summary>
    /// Redraws the three rows from the current levels and limits. Star slots at or above the limit
    /// are switched off, and those below the level get animation 0, the rest animation 1. Each
    /// row's button shows one of three states: maxed, buyable, or switched off when the limit is 0.
    /// </summary>
    void SetStar()
    {
        int i = 0;
        for (i = 0; i < Upgrade1Stars.UpgradeStars.Length; i++)
        {
            if (i >= Upgrade1StarMax)
            {
                Upgrade1Stars.UpgradeStars[i].gameObject.SetActiveRecursively(false);
            }
            else
            {
                if (i < Upgrade1StarCount)
                {
                    Upgrade1Stars.UpgradeStars[i].PlayAnim(0);
                }
                else
                {
                    Upgrade1Stars.UpgradeStars[i].PlayAnim(1);
                }
            }
            // This button update runs again for every star slot; the result is the same each time.
            // At full level the background moves to x = 0, the price text is cleared and the coin
            // icon is switched off.
            if (Upgrade1StarCount == Upgrade1StarMax && Upgrade1StarCount > 0)
            {
                Upgrade1Btn.UpgradeBuyBG.PlayAnim(1);
                Upgrade1Btn.UpgradeBuyBG.transform.localPosition = new Vector3(0, Upgrade1Btn.UpgradeBuyBG.transform.localPosition.y, Upgrade1Btn.UpgradeBuyBG.transform.localPosition.z);
                Upgrade1Btn.UpgradeBuyText.Text = string.Empty;
                Coins[0].gameObject.SetActiveRecursively(false);
            }
            else if(Upgrade1StarMax > 0)
            {
                // Animation 2 marks a row that has not been bought yet and animation 0 a row that
                // is partly upgraded. The price shown is the cost of the next level.
                if(Upgrade1StarCount == 0){
                    Upgrade1Btn.UpgradeBuyBG.PlayAnim(2);
                } else {
                    Upgrade1Btn.UpgradeBuyBG.PlayAnim(0);
                }
                // The level is below the limit on this branch, so the limit must not exceed the
                // five loaded prices or this index goes out of range.
                Upgrade1Btn.UpgradeBuyText.Text = Upgrade1Price[Upgrade1StarCount].ToString();
            }
            else
            {
                Upgrade1Btn.gameObject.SetActiveRecursively(false);
            }
        }
        for (i = 0; i < Upgrade2Stars.UpgradeStars.Length; i++)
        {
            if (i >= Upgrade2StarMax)
            {
                Upgrade2Stars.UpgradeStars[i].gameObject.SetActiveRecursively(false);
            }
            else
            {
                if (i < Upgrade2StarCount)
                {
                    Upgrade2Stars.UpgradeStars[i].PlayAnim(0);
                }
                else
                {
                    Upgrade2Stars.UpgradeStars[i].PlayAnim(1);
                }
            }
            if (Upgrade2StarCount == Upgrade2StarMax && Upgrade2StarCount > 0)
            {
                Upgrade2Btn.UpgradeBuyBG.PlayAnim(1);
                Upgrade2Btn.UpgradeBuyBG.transform.localPosition = new Vector3(0, Upgrade2Btn.UpgradeBuyBG.transform.localPosition.y, Upgrade2Btn.UpgradeBuyBG.transform.localPosition.z);
                Upgrade2Btn.UpgradeBuyText.Text = string.Empty;
                Coins[1].gameObject.SetActiveRecursively(false);
            }
            else if (Upgrade2StarMax > 0)
            {
                if (Upgrade2StarCount == 0)
                {
                    Upgrade2Btn.UpgradeBuyBG.PlayAnim(2);
                }
                else
                {
                    Upgrade2Btn.UpgradeBuyBG.PlayAnim(0);
                }
                Upgrade2Btn.UpgradeBuyText.Text = Upgrade2Price[Upgrade2StarCount].ToString();
            }
            else
            {
                Upgrade2Btn.gameObject.SetActiveRecursively(false);
            }
        }

        // The third row is drawn only when a third button object is assigned.
        if (UpgradeBtn3 != null)
        {
            for (i = 0; i < Upgrade3Stars.UpgradeStars.Length; i++)
            {
                if (i >= Upgrade3StarMax)
                {
                    Upgrade3Stars.UpgradeStars[i].gameObject.SetActiveRecursively(false);
                }
                else
                {
                    if (i < Upgrade3StarCount)
                    {
                        Upgrade3Stars.UpgradeStars[i].PlayAnim(0);
                    }
                    else
                    {
                        Upgrade3Stars.UpgradeStars[i].PlayAnim(1);
                    }
                }
                if (Upgrade3StarCount == Upgrade3StarMax && Upgrade3StarCount > 0)
                {
                    Upgrade3Btn.UpgradeBuyBG.PlayAnim(1);
                    Upgrade3Btn.UpgradeBuyBG.transform.localPosition = new Vector3(0, Upgrade3Btn.UpgradeBuyBG.transform.localPosition.y, Upgrade3Btn.UpgradeBuyBG.transform.localPosition.z);
                    Upgrade3Btn.UpgradeBuyText.Text = string.Empty;
                    Coins[2].gameObject.SetActiveRecursively(false);
                }
                else if (Upgrade3StarMax > 0)
                {
                    if (Upgrade3StarCount == 0)
                    {
                        Upgrade3Btn.UpgradeBuyBG.PlayAnim(2);
                    }
                    else
                    {
                        Upgrade3Btn.UpgradeBuyBG.PlayAnim(0);
                    }
                    Upgrade3Btn.UpgradeBuyText.Text = Upgrade3Price[Upgrade3StarCount].ToString();
                }
                else
                {
                    Upgrade3Btn.gameObject.SetActiveRecursively(false);
                }
            }
        }
    }
    /// <summary>
    /// While the info page is open, any left mouse press fades its alpha to 0 over 0.5 s.
    /// OnInfoPageHide then clears the flags when the fade completes.
    /// </summary>
    void Update()
    {
        if (isShowingInfoPage && Input.GetMouseButtonDown(0))
        {
            iTween.ColorTo(InfoPage, iTween.Hash("a", 0, "time", 0.5f, "oncomplete", "OnInfoPageHide", "oncompletetarget", gameObject));
        }
    }

    /// <summary>
    /// Called by iTween at the end of the fade-out. It re-enables the store input that OnClickInfo
    /// blocked and switches the page off.
    /// </summary>
    void OnInfoPageHide()
    {
        isShowingInfoPage = false;
        GlobalGameData.StorePageBlockUI = false;
        InfoPage.SetActiveRecursively(false);
    }

    /// <summary>
    /// Checks normal coins against a price without deducting anything. On a shortfall it shakes the
    /// coin display as feedback and returns false.
    /// </summary>
    bool CheckIsMoneyEnough(int needMoney)
    {
        if (GlobalGameData.TotalCoin >= needMoney)
        {
            return true;
        }
        else
        {
            TotalCoinText.ShakeCoinText();
            return false;
        }
    }

    /// <summary>
    /// Gold coin version of CheckIsMoneyEnough; it shakes the gold display when the balance is too
    /// low.
    /// </summary>
    bool CheciIsGoldEnough(int needMoney)
    {
        if (GlobalGameData.TotalGoldCoin >= needMoney)
        {
            return true;
        }
        else
        {
            TotalGoldCoinText.ShakeCoinText();
            return false;
        }
    }

    /// <summary>
    /// Buys the next level of row 1 when the car is owned and below the row limit. The price is the
    /// entry at the current level: at level 1 with prices {100, 200, ...} it charges 200 and raises
    /// the level to 2. The counter animates from the old balance, the new balance plus the price,
    /// down to the new one. The level is saved and the stars redrawn.
    /// </summary>
    void DoUpgrade1()
    {
        if (GlobalGameData.StorePageBlockUI) return;
        if (IsUnlocked && Upgrade1StarCount + 1 <= Upgrade1StarMax)
        {
            // The row's currency flag in column 8 picks the wallet. An early return on low balance
            // leaves the level and the saved data unchanged.
            if ((int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 1, 8] == 1)
            {
                if (!CheciIsGoldEnough(Upgrade1Price[Upgrade1StarCount])) return;
                GlobalGameData.TotalGoldCoin -= Upgrade1Price[Upgrade1StarCount];
                PlayerPrefs.SetInt("TotalGoldCoin", GlobalGameData.TotalGoldCoin);
                TotalGoldCoinText.SetUpCount(GlobalGameData.TotalGoldCoin + Upgrade1Price[Upgrade1StarCount], GlobalGameData.TotalGoldCoin);
            }
            else
            {
                if (!CheckIsMoneyEnough(Upgrade1Price[Upgrade1StarCount])) return;
                GlobalGameData.TotalCoin -= Upgrade1Price[Upgrade1StarCount];
                PlayerPrefs.SetInt("TotalCoin", GlobalGameData.TotalCoin);
                TotalCoinText.SetUpCount(GlobalGameData.TotalCoin + Upgrade1Price[Upgrade1StarCount], GlobalGameData.TotalCoin);
            }
            Upgrade1StarCount += 1;
            PlayerPrefs.SetInt(UpgradeCarName + "_Upgrade1", Upgrade1StarCount);
            SetStar();
        }
    }

    /// <summary>
    /// Same purchase flow as DoUpgrade1 for row 2, using its own currency flag, prices and
    /// PlayerPrefs key.
    /// </summary>
    void DoUpgrade2()
    {
        if (GlobalGameData.StorePageBlockUI) return;
        if (IsUnlocked && Upgrade2StarCount + 1 <= Upgrade2StarMax)
        {
            if ((int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 2, 8] == 1)
            {
                if (!CheciIsGoldEnough(Upgrade2Price[Upgrade2StarCount])) return;
                GlobalGameData.TotalGoldCoin -= Upgrade2Price[Upgrade2StarCount];
                PlayerPrefs.SetInt("TotalGoldCoin", GlobalGameData.TotalGoldCoin);
                TotalGoldCoinText.SetUpCount(GlobalGameData.TotalGoldCoin + Upgrade2Price[Upgrade2StarCount], GlobalGameData.TotalGoldCoin);
            }
            else
            {
                if (!CheckIsMoneyEnough(Upgrade2Price[Upgrade2StarCount])) return;
                GlobalGameData.TotalCoin -= Upgrade2Price[Upgrade2StarCount];
                PlayerPrefs.SetInt("TotalCoin", GlobalGameData.TotalCoin);
                TotalCoinText.SetUpCount(GlobalGameData.TotalCoin + Upgrade2Price[Upgrade2StarCount], GlobalGameData.TotalCoin);
            }
            Upgrade2StarCount += 1;
            PlayerPrefs.SetInt(UpgradeCarName + "_Upgrade2", Upgrade2StarCount);
            SetStar();
        }
    }

    /// <summary>
    /// Same purchase flow for row 3, except that each level bought also raises the car's speed
    /// bonus through AddSpeed.
    /// </summary>
    void DoUpgrade3()
    {
        if (GlobalGameData.StorePageBlockUI) return;
        if (IsUnlocked && Upgrade3StarCount + 1 <= Upgrade3StarMax)
        {
            if ((int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 3, 8] == 1)
            {
                if (!CheciIsGoldEnough(Upgrade3Price[Upgrade3StarCount])) return;
                GlobalGameData.TotalGoldCoin -= Upgrade3Price[Upgrade3StarCount];
                PlayerPrefs.SetInt("TotalGoldCoin", GlobalGameData.TotalGoldCoin);
                // AddSpeed runs after the charge, and it may return without change once the bonus
                // is at its cap; the coins are spent and the level rises either way.
                AddSpeed();
                TotalGoldCoinText.SetUpCount(GlobalGameData.TotalGoldCoin + Upgrade3Price[Upgrade3StarCount], GlobalGameData.TotalGoldCoin);
            }
            else
            {
                if (!CheckIsMoneyEnough(Upgrade3Price[Upgrade3StarCount])) return;
                GlobalGameData.TotalCoin -= Upgrade3Price[Upgrade3StarCount];
                PlayerPrefs.SetInt("TotalCoin", GlobalGameData.TotalCoin);
                AddSpeed();
                TotalCoinText.SetUpCount(GlobalGameData.TotalCoin + Upgrade3Price[Upgrade3StarCount], GlobalGameData.TotalCoin);
            }
            Upgrade3StarCount += 1;
            PlayerPrefs.SetInt(UpgradeCarName + "_Upgrade3", Upgrade3StarCount);
            SetStar();
        }
    }

    /// <summary>
    /// Saves the table's default levels for all three rows and reloads them, then clears the saved
    /// unlock flag. IsUnlocked keeps its current value until the next OnEnable reads that flag
    /// again.
    /// </summary>
    public void DoReset()
    {
        if (GlobalGameData.StorePageBlockUI) return;
        PlayerPrefs.SetInt(UpgradeCarName + "_Upgrade1", (int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 1, 1]);
        PlayerPrefs.SetInt(UpgradeCarName + "_Upgrade2", (int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 2, 1]);
        PlayerPrefs.SetInt(UpgradeCarName + "_Upgrade3", (int)AllSkillInfo.AllSkills[(int)UpgradeCarType, 3, 1]);

        Upgrade1StarCount = PlayerPrefs.GetInt(UpgradeCarName + "_Upgrade1", 1);
        Upgrade2StarCount = PlayerPrefs.GetInt(UpgradeCarName + "_Upgrade2", 1);
        Upgrade3StarCount = PlayerPrefs.GetInt(UpgradeCarName + "_Upgrade3", 1);

        PlayerPrefs.SetInt(UpgradeCarName + "_Unlocked", 0);
        SetStar();
    }

    /// <summary>
    /// Entry point that only switches to a car already owned or on trial, and never starts an
    /// unlock purchase.
    /// </summary>
    public void DoSelectCarOnly()
    {
        if (!IsUnlocked) return;
        DoSelectCar();
    }

    /// <summary>
    /// Makes this car the one in use, first buying it with UnlockPrice if it is locked. Nothing
    /// happens if it is already in use, if the money is short, or if store input is blocked. During
    /// the guide the PiLi car bypasses that block.
    /// </summary>
    public void DoSelectCar()
    {
        if (GlobalGameData.IsStoreInGuide && UpgradeCarType == CarType.PiLi)
        {
        }
        else if (GlobalGameData.StorePageBlockUI) return;
        if (GlobalGameData.CurrentCarType == UpgradeCarType) return;
        if (!IsUnlocked)
        {
            // The && tests bind tighter than ||, and short-circuiting means only the wallet that
            // matches IsGold is checked. Only that wallet's display can shake.
            if(IsGold && CheciIsGoldEnough(UnlockPrice) || !IsGold && CheckIsMoneyEnough(UnlockPrice))
            {
                if (!IsGold)
                {
                    GlobalGameData.TotalCoin -= UnlockPrice;
                    PlayerPrefs.SetInt("TotalCoin", GlobalGameData.TotalCoin);
                    TotalCoinText.SetUpCount(GlobalGameData.TotalCoin + UnlockPrice, GlobalGameData.TotalCoin);
                }
                else
                {
                    GlobalGameData.TotalGoldCoin -= UnlockPrice;
                    PlayerPrefs.SetInt("TotalGoldCoin", GlobalGameData.TotalGoldCoin);
                    TotalGoldCoinText.SetUpCount(GlobalGameData.TotalGoldCoin + UnlockPrice, GlobalGameData.TotalGoldCoin);
                }
                // After a successful unlock the price and lock are hidden, Go is shown, the unlock
                // is saved and the upgrade buttons are brought back to their normal 0.8 scale.
                IsUnlocked = true;
                PriceText.GetComponent<Renderer>().enabled = false;
                for (int i = 0; i < PriceText.transform.childCount; i++)
                {
                    PriceText.transform.GetChild(i).GetComponent<Renderer>().enabled = false;
                }
                LockIcon.GetComponent<Renderer>().enabled = false;
                Go.GetComponent<Renderer>().enabled = true;
                PlayerPrefs.SetInt(UpgradeCarName + "_Unlocked", 1);
                UpgradeBtn1.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                UpgradeBtn2.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                if (UpgradeBtn3 != null)
                    UpgradeBtn3.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            }
            else
            {
                return;
            }
        }
        // Flashes the icon mask from full alpha to clear over one second. OnMaskHidden then
        // switches its renderer off again.
        IconMask.GetComponent<Renderer>().enabled = true;
        iTween.ColorFrom(IconMask, iTween.Hash("a", 1));
        iTween.ColorTo(IconMask, iTween.Hash("a", 0, "time", 1, "oncomplete", "OnMaskHidden", "oncompletetarget", gameObject));
		GlobalGameData.CurrentCarType = UpgradeCarType;
		// Only this item's marker is moved forward and animated, from 1.5 down to 0.7 scale. The
		// other items reset theirs in OnEnable when they are shown again.
		Using.transform.localPosition = new Vector3(Using.transform.localPosition.x, Using.transform.localPosition.y, -0.31f);
        
		iTween.ScaleFrom(Using.gameObject, iTween.Hash("x", 1.5f, "y", 1.5f));
		iTween.ScaleTo(Using.gameObject, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        // Saving the type makes the choice persist; OnEnable reads it back through the UsingCar
        // key.
        PlayerPrefs.SetInt("UsingCar", (int)UpgradeCarType);
        AudioManager.Instance.PlaySound("ButtonClickCar");
    }

    public void OnMaskHidden()
    {
        IconMask.GetComponent<Renderer>().enabled = false;
    }

    /// <summary>
    /// Opens the info page once: it fades and scales it in over 0.5 s and blocks store input until
    /// OnInfoPageHide. It also hides the info icon and saves _Info so Start keeps it hidden later.
    /// </summary>
    public void OnClickInfo()
    {
        if (!isShowingInfoPage)
        {
            isShowingInfoPage = true;
            InfoPage.SetActiveRecursively(true);
            iTween.ColorFrom(InfoPage, iTween.Hash("a", 0));
            iTween.ColorTo(InfoPage, iTween.Hash("a", 1, "time", 0.5f));
            iTween.ScaleFrom(InfoPage, iTween.Hash("x", 0, "y", 0, "time", 0.5f));
            iTween.ScaleTo(InfoPage, iTween.Hash("x", 1, "y", 1, "time", 0.5f));
            GlobalGameData.StorePageBlockUI = true;

            InfoIcon.transform.localScale = new Vector3(0, 0, 0);
            PlayerPrefs.SetInt(UpgradeCarName + "_Info", 1);
        }
    }
}

/*
 * Runs the item store. Items are bought with silver (TotalCoin), except the random box, which
 * costs gold (TotalGoldCoin). Each purchase returns if GlobalGameData.StorePageBlockUI is set,
 * then checks the balance (the total's text shakes when it is short), subtracts and saves the
 * total, animates the total from old to new, and grants the item or opens a box through
 * theStoreMenu. Item counts and the magnet level are loaded from PlayerPrefs in Start and saved
 * again after each change.
 */
using UnityEngine;
using System;

public class BuyItemLogic : MonoBehaviour
{
	public SpriteText LifeText;
	public SpriteText DashText;
	public SpriteText MageDashText;
	public SpriteText CoinDouble1Text;
	public SpriteText TongBoxPriceText;
	public SpriteText SilverBoxPriceText;
	public SpriteText GoldBoxPriceText;
	public SpriteText RandomBoxPriceText;
	
	public CoinTextChange TotalCoinText;
	public CoinTextChange TotalGoldCoinText;
	
	public GameObject DoubleCoinMask;
	
	public int LifePrice = 4000;
	public int DashPrice = 3000;
	public int MageDashPrice = 5000;
	public int CoinDouble1Price = 800;
	
	/// <summary>
	/// When true, the double-coin item can be bought once per day; OnEnable sets
	/// isAllowedBuyDoubleCoin from this flag and the saved day.
	/// </summary>
	public bool IsLimitBuyDoubleCoin = true;
	public bool isAllowedBuyDoubleCoin = false;
	
	public int TongBoxPrice = 300;
	public int SilverBoxPrice = 600;
	public int GoldBoxPrice = 100;
	public int RandomBoxPrice = 500;
	
	public StarLogic MagnetUpgradeStars;
	public UpgradeBtnLogic MagnetUpgradeBtn;
	
	public StoreMenuControl theStoreMenu;
	
	/// <summary>
	/// Starts at 1 and stops at MagnetUpgradeLevelMax; it also indexes MagnetUpgradePrice for the
	/// cost of the next upgrade.
	/// </summary>
	public int MagnetUpgradeLevel = 1;
	public int MagnetUpgradeLevelMax = 5;
	/// <summary>
	/// Needs an entry for each level from 1 to MagnetUpgradeLevelMax - 1; for example, at level 3
	/// the next upgrade costs MagnetUpgradePrice[3].
	/// </summary>
	public int[] MagnetUpgradePrice;
	
	public SpriteText[] numbItems;
	
	void Start ()
	{
		GlobalGameData.ItemLifeCount = PlayerPrefs.GetInt("ItemLifeCount", 0);
		GlobalGameData.ItemOpenDashCount = PlayerPrefs.GetInt("ItemOpenDashCount", 0);
		GlobalGameData.ItemMegaOpenDashCount = PlayerPrefs.GetInt("ItemMegaOpenDashCount", 0);
		GlobalGameData.ItemCoinDoubleCount = PlayerPrefs.GetInt("ItemCoinDoubleCount", 0);
		MagnetUpgradeLevel = PlayerPrefs.GetInt("MagnetUpgradeLevel", 1);
		
		LifeText.Text = LifePrice.ToString();
		DashText.Text = DashPrice.ToString();
		MageDashText.Text = MageDashPrice.ToString();
		
		RandomBoxPriceText.Text = RandomBoxPrice.ToString();
		
		UpdateItemsNumber();
		// Invoke calls SetMagnetUpgradeStars by name, so renaming that method would stop this call
		// without any compile error.
		Invoke("SetMagnetUpgradeStars", 0.3f);
	}
	/// <summary>
	/// numbItems needs at least three entries, for the life, dash and mega dash counts.
	/// </summary>
	void UpdateItemsNumber()
	{
		numbItems[0].Text = GlobalGameData.ItemLifeCount.ToString();
		numbItems[1].Text = GlobalGameData.ItemOpenDashCount.ToString();
		numbItems[2].Text = GlobalGameData.ItemMegaOpenDashCount.ToString();
	}
	
	void OnEnable()
	{
		// Only the day-of-year number is compared, not the year. With the limit on, buying is
		// blocked when today's number equals the saved LastBuyDoubleDay; that value defaults to 0,
		// which DayOfYear never returns, so the first run is allowed.
		int day = System.DateTime.Now.DayOfYear;
		if(!IsLimitBuyDoubleCoin || day != PlayerPrefs.GetInt("LastBuyDoubleDay", 0))
		{
			isAllowedBuyDoubleCoin = true;
		}
		else
		{
			isAllowedBuyDoubleCoin = false;
		}
	}
	
	
	
	void Update()
	{
	}
	
	
	#region BUY ITEM
	
	void AddLife(int lifeCount)
	{
		GlobalGameData.ItemLifeCount += lifeCount;
		PlayerPrefs.SetInt("ItemLifeCount", GlobalGameData.ItemLifeCount);
		AudioManager.Instance.PlaySound("BuyItem");
		UpdateItemsNumber();
	}
	
	void AddOpenDash(int magnetCount)
	{
		GlobalGameData.ItemOpenDashCount += magnetCount;
		PlayerPrefs.SetInt("ItemOpenDashCount", GlobalGameData.ItemOpenDashCount);
		AudioManager.Instance.PlaySound("BuyItem");
		UpdateItemsNumber();
	}
	void AddMegaOpenDash(int megaMagnetCount)
	{
		GlobalGameData.ItemMegaOpenDashCount += megaMagnetCount;
		PlayerPrefs.SetInt("ItemMegaOpenDashCount", GlobalGameData.ItemMegaOpenDashCount);
		AudioManager.Instance.PlaySound("BuyItem");
		UpdateItemsNumber();
	}
	void AddCoinDouble(int count)
	{
		GlobalGameData.ItemCoinDoubleCount += count;
		PlayerPrefs.SetInt("ItemCoinDoubleCount", GlobalGameData.ItemCoinDoubleCount);
		int day = System.DateTime.Now.DayOfYear;
		PlayerPrefs.SetInt("LastBuyDoubleDay", day);
		// Calling OnEnable again applies the day just saved, so with the limit on
		// isAllowedBuyDoubleCoin becomes false right after the purchase.
		OnEnable();
		AudioManager.Instance.PlaySound("BuyItem");
	}
	
	/// <summary>
	/// Returns whether the silver total covers the price; when it does not, this method shakes the
	/// coin text itself, so callers only need to return.
	/// </summary>
	bool CheckIsMoneyEnough(int needMoney)
	{	
		if(GlobalGameData.TotalCoin >= needMoney)
		{
			return true;
		}
		else
		{
			TotalCoinText.ShakeCoinText();
			return false;
		}
	}
	bool CheckIsGoldEnough(int needMoney)
	{	
		if(GlobalGameData.TotalGoldCoin >= needMoney)
		{
			return true;
		}
		else
		{
			TotalGoldCoinText.ShakeCoinText();
			return false;
		}
	}
	
	//item 1 buyLife
	void BuyLife()
	{
		if(GlobalGameData.StorePageBlockUI){return;}
		
		if(!CheckIsMoneyEnough(LifePrice))
		{return;}
		
		GlobalGameData.TotalCoin -= LifePrice;
		PlayerPrefs.SetInt("TotalCoin", GlobalGameData.TotalCoin);
		// SetUpCount gets the old total (the new total plus the price) and the new one; for
		// example, 5000 coins minus 4000 animates from 5000 to 1000.
		TotalCoinText.SetUpCount((GlobalGameData.TotalCoin + LifePrice), GlobalGameData.TotalCoin);
		AddLife(1);
	}
	//item 3 buyOpenDash
	void BuyDash()
	{
		if(GlobalGameData.StorePageBlockUI){return;}
		
		if(!CheckIsMoneyEnough(DashPrice))
		{return;}
		
		GlobalGameData.TotalCoin -= DashPrice;
		PlayerPrefs.SetInt("TotalCoin", GlobalGameData.TotalCoin);
		TotalCoinText.SetUpCount((GlobalGameData.TotalCoin + DashPrice), GlobalGameData.TotalCoin);
		AddOpenDash(1);
	}
	//item 4 buyMegaOpenDash
	void BuyMageDash()
	{
		if(GlobalGameData.StorePageBlockUI){return;}
		
		if(!CheckIsMoneyEnough(MageDashPrice))
		{return;}
		
		GlobalGameData.TotalCoin -= MageDashPrice;
		PlayerPrefs.SetInt("TotalCoin", GlobalGameData.TotalCoin);
		TotalCoinText.SetUpCount((GlobalGameData.TotalCoin + MageDashPrice), GlobalGameData.TotalCoin);
		AddMegaOpenDash(1);
	}
	//item 5 buyUpgradeManget
	void BuyUpgradeMagnet()
	{
		// At the maximum level the method returns before any other check, so no price is read
		// beyond the last upgrade.
		if(MagnetUpgradeLevel == MagnetUpgradeLevelMax)
		{return;}
		
		if(GlobalGameData.StorePageBlockUI){return;}
		
		if(!CheckIsMoneyEnough(MagnetUpgradePrice[MagnetUpgradeLevel]))
		{return;}
		
		// The price is read before the level is incremented, so going from level n to n+1 costs
		// MagnetUpgradePrice[n].
		GlobalGameData.TotalCoin -= MagnetUpgradePrice[MagnetUpgradeLevel];
		PlayerPrefs.SetInt("TotalCoin", GlobalGameData.TotalCoin);
		TotalCoinText.SetUpCount((GlobalGameData.TotalCoin + MagnetUpgradePrice[MagnetUpgradeLevel]), GlobalGameData.TotalCoin);
		MagnetUpgradeLevel++;
		PlayerPrefs.SetInt("MagnetUpgradeLevel", MagnetUpgradeLevel);
		SetMagnetUpgradeStars();
	}
	void BuyCoinDouble()
	{
		if(GlobalGameData.StorePageBlockUI){return;}
		
		if(!isAllowedBuyDoubleCoin)
		{
			return;
		}
		
		if(!CheckIsMoneyEnough(CoinDouble1Price))
		{return;}
		
		GlobalGameData.TotalCoin -= CoinDouble1Price;
		PlayerPrefs.SetInt("TotalCoin", GlobalGameData.TotalCoin);
		TotalCoinText.SetUpCount((GlobalGameData.TotalCoin + CoinDouble1Price), GlobalGameData.TotalCoin);
		AddCoinDouble(1);
	}
	
	void SetMagnetUpgradeStars()
	{
		// Stars below the level play animation 0 and the rest play animation 1; for example, level
		// 3 with five stars gives 0, 0, 0, 1, 1. The button part below runs again on every pass
		// with the same result.
		for(int count = 0; count < MagnetUpgradeStars.UpgradeStars.Length; count++)
		{
			if(count < MagnetUpgradeLevel)
			{
				MagnetUpgradeStars.UpgradeStars[count].PlayAnim(0);
			}
			else
			{
				MagnetUpgradeStars.UpgradeStars[count].PlayAnim(1);
			}
			
			// At the maximum level, the button switches to animation 1, moves to x = 0, clears its
			// price text and hides that text's first child; otherwise it shows the price of the
			// next upgrade.
			if(MagnetUpgradeLevel == MagnetUpgradeLevelMax && MagnetUpgradeLevel > 0)
			{
				MagnetUpgradeBtn.UpgradeBuyBG.PlayAnim(1);
				MagnetUpgradeBtn.UpgradeBuyBG.transform.localPosition = new Vector3(0, MagnetUpgradeBtn.UpgradeBuyBG.transform.localPosition.y, MagnetUpgradeBtn.UpgradeBuyBG.transform.localPosition.z);
				
				MagnetUpgradeBtn.UpgradeBuyText.Text = string.Empty;
				if(MagnetUpgradeBtn.UpgradeBuyText.transform.childCount > 0)
				{
					MagnetUpgradeBtn.UpgradeBuyText.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
				}
			}
			else
			{
				MagnetUpgradeBtn.UpgradeBuyBG.PlayAnim(0);
				MagnetUpgradeBtn.UpgradeBuyText.Text = MagnetUpgradePrice[MagnetUpgradeLevel].ToString();
			}
		}
	}
	
	/// <summary>
	/// Puts the magnet back to level 1, saves it, and redraws the stars and the button.
	/// </summary>
	void ResetMagnetUpgrade()
	{
		MagnetUpgradeLevel = 1;
		PlayerPrefs.SetInt("MagnetUpgradeLevel", 1);
		SetMagnetUpgradeStars();
	}
	
	//item 6 buyTongBox
	void BuyTongBox()
	{
		if(GlobalGameData.StorePageBlockUI){return;}
		
		if(!CheckIsMoneyEnough(TongBoxPrice))
		{return;}
		
		GlobalGameData.TotalCoin -= TongBoxPrice;
		PlayerPrefs.SetInt("TotalCoin", GlobalGameData.TotalCoin);
		TotalCoinText.SetUpCount((GlobalGameData.TotalCoin + TongBoxPrice), GlobalGameData.TotalCoin);
		// Opening the box is left to theStoreMenu, which gets the box type and a delay of 0 and
		// then shows its black mask.
		BoxType type = BoxType.BoxTong;
		theStoreMenu.GetBox(type, 0f);
		theStoreMenu.ShowBlackMask();
	}
	//item 7 buySilverBox
	void BuySilverBox()
	{
		if(GlobalGameData.StorePageBlockUI){return;}
		
		if(!CheckIsMoneyEnough(SilverBoxPrice))
		{return;}
		
		GlobalGameData.TotalCoin -= SilverBoxPrice;
		PlayerPrefs.SetInt("TotalCoin", GlobalGameData.TotalCoin);
		TotalCoinText.SetUpCount((GlobalGameData.TotalCoin + SilverBoxPrice), GlobalGameData.TotalCoin);
		BoxType type = BoxType.BoxSilver;
		theStoreMenu.GetBox(type, 0f);
		theStoreMenu.ShowBlackMask();
	}
	//item 8 buyGoldBox
	void BuyGoldBox()
	{
		if(GlobalGameData.StorePageBlockUI){return;}
		
		if(!CheckIsMoneyEnough(GoldBoxPrice))
		{return;}
		
		GlobalGameData.TotalCoin -= GoldBoxPrice;
		PlayerPrefs.SetInt("TotalCoin", GlobalGameData.TotalCoin);
		TotalCoinText.SetUpCount((GlobalGameData.TotalCoin + GoldBoxPrice), GlobalGameData.TotalCoin);
		BoxType type = BoxType.BoxGold;
		theStoreMenu.GetBox(type, 0f);
		theStoreMenu.ShowBlackMask();
	}
	//item 9 buyRandomBox
	void BuyRandomBox()
	{
		if(GlobalGameData.StorePageBlockUI){return;}
		
		// The random box is the only item paid with gold, so it checks and updates TotalGoldCoin.
		if(!CheckIsGoldEnough(RandomBoxPrice))
		{return;}
		
		GlobalGameData.TotalGoldCoin -= RandomBoxPrice;
		PlayerPrefs.SetInt("TotalGoldCoin", GlobalGameData.TotalGoldCoin);
		TotalGoldCoinText.SetUpCount((GlobalGameData.TotalGoldCoin + RandomBoxPrice), GlobalGameData.TotalGoldCoin);
		
		// Random.Range on floats includes both ends, so percent lies in [0, 1].
		float percent = UnityEngine.Random.Range(0f, 1f);
		BoxType type = BoxType.BoxWood;
		// The thresholds split the draw into 68% wood, 23% BoxTong (0.68 to 0.91), 8.5% silver
		// (0.91 to 0.995) and the remaining 0.5% gold; for example, 0.93 gives BoxSilver.
		if(percent < 0.68f)
		{
			type = BoxType.BoxWood;
		}
		else if(percent < 0.91f)
		{
			type = BoxType.BoxTong;
		}
		else if(percent < 0.995f)
		{
			type = BoxType.BoxSilver;
		}
		else
		{
			type = BoxType.BoxGold;
		}
		theStoreMenu.GetBox(type, 0f);
		theStoreMenu.ShowBlackMask();
	}
	
	#endregion
} //end class

/*
 * Runs the coin store. Real-money purchases go through Billing.Purchase and come back to
 * SetBuyCoinEnd, while debug mode grants coins directly. Pack index 0 is the one-time double-coin
 * unlock, indexes below 4 give silver (TotalCoin) and higher ones give gold (TotalGoldCoin). The
 * shared GlobalGameData.StorePageBlockUI flag is set while a purchase, the offer description or a
 * reward popup is up, and the buy entry points return early while it is set. Offer-wall and Weibo
 * rewards both appear in the JFQAddCoin popup and are credited only when OnAddJFQCoin runs.
 */
using UnityEngine;
using System;

public class BuyCoinLogic : MonoBehaviour
{
	public static BuyCoinLogic instance;
	public GameObject JFQDesc;
	public GameObject JFQAddCoin;
	public SpriteText JFQAddCoinCount;
	/// <summary>
	/// Set only in debug mode; it makes buys skip billing and grant at once.
	/// </summary>
	private bool IsFreeGetCoin = false;
	public string[] CoinPrices;
	public SpriteText[] CoinTexts; //InApp Purchase Prices
	public int[] AddCoinCount;
	public int[] AddGoldCoinCount;
	public CoinTextChange TotalCoinText;
	public CoinTextChange TotalGoldCoinText;
	/// <summary>
	/// Product ID of the purchase in progress, taken from GlobalGameData.IAP_GetCoinIDs by pack
	/// index.
	/// </summary>
	public string CurrentBuy = string.Empty;
	
	public GameObject BlackMask;
	public GameObject DoubleCoinAlreadyBought;
	public GameObject DoubleCoinBuyBtn;
	public GameObject DoubleCoinBuyBtnBG;
	public GameObject[] button;
	public GameObject PleaseWaitDialog;
	/// <summary>
	/// Tells OnAddJFQCoin whether the open reward popup came from Weibo (the fixed 2012 amount) or
	/// from the offer wall (ToReduceScore).
	/// </summary>
	private bool isAddWeiboCoin = false;
	
	private int AdType = 0;
	private bool isJFQValid = false;
	private bool isShowingJFQ = false;
	
	public Transform FreeGetBtn;
	public Transform WeiBoBtn;
	
	public Transform MenuFreeCoinBtn1;
	public Transform MenuFreeCoinBtn2;
	
	void Start ()
	{
		if(GlobalGameData.IsInDebug)
		{
			IsFreeGetCoin = true;
		}
		// The saved flag can only turn the global on here; a global that is already true stays
		// true.
		if(PlayerPrefs.GetInt("IsHaveDoubleCoin", 0) == 1)
		{
			GlobalGameData.IsHaveDoubleCoin = true;
		}
		
		// When the unlock is owned, the bought marker shows and the buy button, its background
		// (scaled to zero) and its price text, CoinTexts[0], are hidden.
		if(GlobalGameData.IsHaveDoubleCoin)
		{
			DoubleCoinAlreadyBought.GetComponent<Renderer>().enabled = true;
			DoubleCoinBuyBtn.GetComponent<Renderer>().enabled = false;
			DoubleCoinBuyBtnBG.transform.localScale = new Vector3(0, 0, 0);
			CoinTexts[0].gameObject.GetComponent<Renderer>().enabled = false;
			
		}
		else
		{
			DoubleCoinAlreadyBought.GetComponent<Renderer>().enabled = false;
			DoubleCoinBuyBtn.GetComponent<Renderer>().enabled = true;
			DoubleCoinBuyBtnBG.transform.localScale = new Vector3(1.1f, 1.1f, 1);
			CoinTexts[0].gameObject.GetComponent<Renderer>().enabled = true;
		}
		
		// Without a product list, the inspector prices fill GlobalGameData.CoinPrices; the next
		// loop needs CoinTexts to be at least as long as that global array.
		if(!GlobalGameData.IsProductListReceived)
		{
			for(int count = 0; count < CoinPrices.Length; count++)
			{
				GlobalGameData.CoinPrices[count] = CoinPrices[count];
			}
		}
		
		for(int count = 0; count < GlobalGameData.CoinPrices.Length; count++)
		{
			CoinTexts[count].Text = GlobalGameData.CoinPrices[count];
		}
	}
	
	void AddSilverCoin(int coinCount)
	{
		AudioManager.Instance.PlaySound("GetGoldCoin");
		
		GlobalGameData.TotalCoin += coinCount;
		PlayerPrefs.SetInt("TotalCoin", GlobalGameData.TotalCoin);
		// SetUpCount gets the old and new totals; for example, 500 coins plus 200 animates from
		// 500 to 700.
		TotalCoinText.SetUpCount((GlobalGameData.TotalCoin - coinCount), GlobalGameData.TotalCoin);
	}
	void AddGoldCoin(int coinCount)
	{
		AudioManager.Instance.PlaySound("GetGoldCoin");
		
		GlobalGameData.TotalGoldCoin += coinCount;
		PlayerPrefs.SetInt("TotalGoldCoin", GlobalGameData.TotalGoldCoin);
		TotalGoldCoinText.SetUpCount((GlobalGameData.TotalGoldCoin - coinCount), GlobalGameData.TotalGoldCoin);
	}
	
	void BuyCoinIndex(int index)
	{
		// Debug mode grants both the silver and the gold amount for the index, while SetBuyCoinEnd
		// grants only one of the two.
		if(IsFreeGetCoin)
		{
			AddSilverCoin(AddCoinCount[index]);
			AddGoldCoin(AddGoldCoinCount[index]);
		}
		else
		{
			BuyCoin(index);
		}
	}
	
	void BuyDoubleCoin()
	{
		// Returning when the unlock is already owned keeps it from being bought twice.
		if(GlobalGameData.IsHaveDoubleCoin){return;}
		
		if(IsFreeGetCoin)
		{
			GetDoubleCoin();
		}
		else
		{
			BuyCoin(0);
		}
	}
		
	void BuyCoin1()
	{
		if(GlobalGameData.StorePageBlockUI){return;}
		
		BuyCoinIndex(1);
	}
	void BuyCoin2()
	{
		if(GlobalGameData.StorePageBlockUI){return;}
		
		BuyCoinIndex(2);
	}
	void BuyCoin3()
	{
		if(GlobalGameData.StorePageBlockUI){return;}
		
		BuyCoinIndex(3);
	}
	void BuyCoin4()
	{
		if(GlobalGameData.StorePageBlockUI){return;}
		
		BuyCoinIndex(4);
	}
	void BuyCoin5()
	{
		if(GlobalGameData.StorePageBlockUI){return;}
		
		BuyCoinIndex(5);
	}
	void BuyCoin6()
	{
		if(GlobalGameData.StorePageBlockUI){return;}
		
		BuyCoinIndex(6);
	}
	void BuyCoin7()
	{
		if(GlobalGameData.StorePageBlockUI){return;}
		
		BuyCoinIndex(7);
	}
	
	void BuyExchange()
	{
		// The exchange rate is fixed at 100 gold for 10000 silver. For example, 250 gold becomes
		// 150 and the gold text counts down from 250. With less than 100 gold, the gold text
		// shakes and nothing changes.
		if(GlobalGameData.TotalGoldCoin >= 100)
		{
			GlobalGameData.TotalGoldCoin -= 100;
			GlobalGameData.TotalCoin += 10000;
			PlayerPrefs.SetInt("TotalGoldCoin", GlobalGameData.TotalGoldCoin);
			PlayerPrefs.SetInt("TotalCoin", GlobalGameData.TotalCoin);
			TotalGoldCoinText.SetUpCount((GlobalGameData.TotalGoldCoin + 100), GlobalGameData.TotalGoldCoin);
			TotalCoinText.SetUpCount((GlobalGameData.TotalCoin - 10000), GlobalGameData.TotalCoin);
			AudioManager.Instance.PlaySound("GetSilverCoin");
		}
		else
		{
			TotalGoldCoinText.ShakeCoinText();
		}
	}
	
	/// <summary>
	/// Billing callback. Whatever the result, it hides the mask and the wait dialog and clears the
	/// block that BuyCoin set; on failure nothing is granted. For example, index 2 grants
	/// AddCoinCount[2] silver and index 5 grants AddGoldCoinCount[5] gold.
	/// </summary>
	public void SetBuyCoinEnd(bool isSuccess, int coinIndex)
	{
		if(isSuccess)
		{
			if(coinIndex == 0)
			{
				GetDoubleCoin();
			}
			else
			{
				if(coinIndex < 4)
				{
					AddSilverCoin(AddCoinCount[coinIndex]);
				}
				else
				{
					AddGoldCoin(AddGoldCoinCount[coinIndex]);
				}
			}
		}
		
		BlackMask.SetActiveRecursively(false);
		PleaseWaitDialog.SetActiveRecursively(false);
		GlobalGameData.StorePageBlockUI = false;
	}
	
	void GetDoubleCoin()
	{
		GlobalGameData.IsHaveDoubleCoin = true;
		PlayerPrefs.SetInt("IsHaveDoubleCoin", 1);
		DoubleCoinAlreadyBought.GetComponent<Renderer>().enabled = true;
		DoubleCoinBuyBtn.GetComponent<Renderer>().enabled = false;
		DoubleCoinBuyBtnBG.transform.localScale = new Vector3(0, 0, 0);
		CoinTexts[0].gameObject.GetComponent<Renderer>().enabled = false;
	}
	
	void BuyCoin(int index)
	{
		// This check stops a second purchase while one is pending; only SetBuyCoinEnd clears the
		// flag afterwards.
		if(GlobalGameData.StorePageBlockUI){return;}
		
		CurrentBuy = GlobalGameData.IAP_GetCoinIDs[index];
		BlackMask.SetActiveRecursively(true);
		iTween.ColorTo(BlackMask, iTween.Hash("a", 0.8f, "time", 0.1f));
		PleaseWaitDialog.SetActiveRecursively(true);
		GlobalGameData.StorePageBlockUI = true;
		// The lambda captures index, so the callback credits the same pack that was bought.
		Billing.Purchase(CurrentBuy, isPaid => SetBuyCoinEnd(isPaid, index));
	}
	
	void GetWeiBoCoin()
	{
		if(GlobalGameData.StorePageBlockUI){return;}
		Application.OpenURL(GlobalGameData.URL_WeiBo);
		//get 2012
		if(PlayerPrefs.GetInt("IsGetWeiboReward", 0) == 0)
		{
			// The reward flag is saved before the popup is scheduled, so the bonus is offered only
			// once per saved data; the URL still opens every time.
			PlayerPrefs.SetInt("IsGetWeiboReward", 1);
			Invoke("AddWeiboCoin", 1.0f);
		}
	}
	/// <summary>
	/// Shows the reward popup with the Weibo amount; the block stays set until OnAddJFQCoin credits
	/// the coins and closes the popup.
	/// </summary>
	void AddWeiboCoin()
	{
			isAddWeiboCoin = true;
			JFQAddCoin.SetActiveRecursively(true);
			JFQAddCoin.transform.localScale = new Vector3(0, 0, 0);
			iTween.ScaleTo(JFQAddCoin, iTween.Hash("scale", new Vector3(1, 1, 1), "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
			JFQAddCoinCount.Text = "2012";
			GlobalGameData.StorePageBlockUI = true;
	}
	void BuyCoinFree()
	{
		ShowJFQ();
	}
	
	#region IAP Buy
	void Awake()
	{
		instance = this;
		
		if(!GlobalGameData.IsEnglishVersion && GlobalGameData.IsUsingAdWall)
		{
			AdType = 2;
		}
	}
	
	/// <summary>
	/// Enlarges the store and menu free-coin buttons once the offer wall reports an ad is ready.
	/// </summary>
	void SetFreeCoinBtnDisplay()
	{
		FreeGetBtn.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		WeiBoBtn.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		
		MenuFreeCoinBtn1.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		MenuFreeCoinBtn2.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}
	
	/// <summary>
	/// Opens the offer description and blocks the store until OnGoToJFQ closes it.
	/// </summary>
	public void ShowJFQ()
	{
		if(GlobalGameData.StorePageBlockUI){return;}
		
		JFQDesc.SetActiveRecursively(true);
		isShowingJFQ = true;
		
		AdType = 2;
			GlobalGameData.StorePageBlockUI = true;
	}
	
	void OnGoToJFQ()
	{
		GlobalGameData.StorePageBlockUI = false;
		JFQDesc.SetActiveRecursively(false);
	}
	
	///Immob
	//Tel JFQ to Show
    public void ImmobViewDidReceivedAd(String adInfo)
    {
		int success = 0;
        // The SDK reports readiness as a string; only "1" counts, and text that does not parse
        // leaves success at 0.
        int.TryParse(adInfo, out success);
		if(success == 1){
			print("Ad Ready");
			isJFQValid = true;
			SetFreeCoinBtnDisplay();
		}
		else{
			print("Ad Not Ready");
		}    
    }
	
	//Tel JFQ to disable
	public void ImmobOnDismissScreen(String adInfo)
    {
        print("ImmobOnDismissScreen");
		isShowingJFQ = false;
    }
	
    public void ImmobViewQueryScore(String adInfo)
    {
       // Only the first comma-separated field is used as the score, and int.Parse throws if that
       // field is not an integer.
       string[] s = adInfo.Split(',');
        String score = s[0];
       print("Current Score: " + score);
		ToReduceScore = int.Parse(score);
    }
			
	//Immob Reduce Score, Add Score
	private int ToReduceScore = 0;
    /// <summary>
    /// When the first field is "1", shows the popup with the score last stored by
    /// ImmobViewQueryScore; the coins are added later, in OnAddJFQCoin.
    /// </summary>
    public void ImmobViewReduceScore(String adInfo)
    {
        string[] s = adInfo.Split(',');
        String result = s[0];
        int success = 0;
        int.TryParse(result, out success);
        if (success == 1) {
			// Clearing the Weibo flag makes OnAddJFQCoin credit the offer-wall score instead.
			isAddWeiboCoin = false;
			//Show Add Coin JFQ
			JFQAddCoin.SetActiveRecursively(true);
			JFQAddCoin.transform.localScale = new Vector3(0, 0, 0);
			iTween.ScaleTo(JFQAddCoin, iTween.Hash("scale", new Vector3(1, 1, 1), "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
			JFQAddCoinCount.Text = ToReduceScore.ToString();
			GlobalGameData.StorePageBlockUI = true;
			print("Reduce Score Success");
        } else {
			print("Reduce Score Fail");
        }
    }
	
	//JFQAddCoin
	public void OnAddJFQCoin()
	{
		// Closes the popup, lifts the block and credits whichever reward was shown; the offer
		// score is set back to zero after crediting so that the same score is not credited again.
		GlobalGameData.StorePageBlockUI = false;
		JFQAddCoin.transform.localScale = new Vector3(0, 0, 0);
		JFQAddCoin.SetActiveRecursively(false);
		
		if(isAddWeiboCoin)
		{
			AddSilverCoin(2012);
		}
		else
		{
			AddSilverCoin(ToReduceScore);
			
			ToReduceScore = 0;
		}
		
	}
	
	public void OnMenuFreeGet()
	{
		ShowJFQ();
	}
	#endregion
}

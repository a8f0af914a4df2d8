/*
 * Sells lives for gold. Each of the five handlers uses a fixed index into the paired gameLifePrice
 * and gameLifeNum arrays. A handler does nothing while the store UI is blocked or the gold is
 * short; otherwise it deducts the price, saves the new gold total to PlayerPrefs, updates the gold
 * display and hands the life count to AddGameLife. AddGameLife adds and saves the lives and clears
 * the saved refill start time once six or more lives are held.
 */
using UnityEngine;

public class BuyGameLife : MonoBehaviour
{
/// <summary>
/// Entry i is the number of lives bought for gameLifePrice[i]. Both arrays need at least five
/// entries, or the fifth handler throws IndexOutOfRangeException.
/// </summary>
public int[] gameLifeNum;
	public int[] gameLifePrice;
	
	public CoinTextChange TotalGoldCoinText;

	
	
	private void AddGameLife1()
	{
        if (GlobalGameData.StorePageBlockUI)
        {//戻りボタンを押す時に、今クリックイベントをブロックする
            return;
        }
		
		if(!CheckIsGoldEnough(gameLifePrice[0]))
		{
			return;
		}
		GlobalGameData.TotalGoldCoin -= gameLifePrice[0];
		PlayerPrefs.SetInt("TotalGoldCoin",GlobalGameData.TotalGoldCoin);
		// The first argument rebuilds the total before the purchase: with 100 gold and a price of
		// 30, the call is SetUpCount(100, 70).
		TotalGoldCoinText.SetUpCount(GlobalGameData.TotalGoldCoin  + gameLifePrice[0],GlobalGameData.TotalGoldCoin);
		AddGameLife(gameLifeNum[0]);
	}
	
	private void AddGameLife2()
	{
        if (GlobalGameData.StorePageBlockUI)
        {//戻りボタンを押す時に、今クリックイベントをブロックする
            return;
        }
		
		if(!CheckIsGoldEnough(gameLifePrice[1]))
		{
			return;
		}
		GlobalGameData.TotalGoldCoin -= gameLifePrice[1];
		PlayerPrefs.SetInt("TotalGoldCoin",GlobalGameData.TotalGoldCoin);
		TotalGoldCoinText.SetUpCount(GlobalGameData.TotalGoldCoin  + gameLifePrice[1],GlobalGameData.TotalGoldCoin);
		AddGameLife(gameLifeNum[1]);
	}
	
	
	private void AddGameLife3()
	{
        if (GlobalGameData.StorePageBlockUI)
        {//戻りボタンを押す時に、今クリックイベントをブロックする
            return;
        }
		
		if(!CheckIsGoldEnough(gameLifePrice[2]))
		{
			return;
		}
		GlobalGameData.TotalGoldCoin -= gameLifePrice[2];
		PlayerPrefs.SetInt("TotalGoldCoin",GlobalGameData.TotalGoldCoin);
		TotalGoldCoinText.SetUpCount(GlobalGameData.TotalGoldCoin  + gameLifePrice[2],GlobalGameData.TotalGoldCoin);
		AddGameLife(gameLifeNum[2]);
	}
	
	private void AddGameLife4()
	{
        if (GlobalGameData.StorePageBlockUI)
        {//戻りボタンを押す時に、今クリックイベントをブロックする
            return;
        }
		
		if(!CheckIsGoldEnough(gameLifePrice[3]))
		{
			return;
		}
		GlobalGameData.TotalGoldCoin -= gameLifePrice[3];
		PlayerPrefs.SetInt("TotalGoldCoin",GlobalGameData.TotalGoldCoin);
		TotalGoldCoinText.SetUpCount(GlobalGameData.TotalGoldCoin  + gameLifePrice[3],GlobalGameData.TotalGoldCoin);
		AddGameLife(gameLifeNum[3]);
	}
	
	private void AddGameLife5()
	{
        if (GlobalGameData.StorePageBlockUI)
        {//戻りボタンを押す時に、今クリックイベントをブロックする
            return;
        }
		
		if(!CheckIsGoldEnough(gameLifePrice[4]))
		{
			return;
		}
		GlobalGameData.TotalGoldCoin -= gameLifePrice[4];
		PlayerPrefs.SetInt("TotalGoldCoin",GlobalGameData.TotalGoldCoin);
		TotalGoldCoinText.SetUpCount(GlobalGameData.TotalGoldCoin  + gameLifePrice[4],GlobalGameData.TotalGoldCoin);
		AddGameLife(gameLifeNum[4]);
	}
	
	
	/// <summary>
	/// No cap is applied here, so a purchase can lift lifeCurrent past lifeMax. GameLifeTimeCounter
	/// shows no countdown while lifeCurrent is at or above lifeMax.
	/// </summary>
	void AddGameLife(int tempLifeCount)
	{
		GlobalGameData.lifeCurrent += tempLifeCount;
		PlayerPrefs.SetInt("LifeCurrent",GlobalGameData.lifeCurrent);
		AudioManager.Instance.PlaySound("BuyItem");
		if(GlobalGameData.lifeCurrent >= 6)
		{
			PlayerPrefs.DeleteKey("LastTime");
		}
	}
	
	/// <summary>
	/// Equal counts as enough: 30 gold pays a price of 30 and leaves 0.
	/// </summary>
	bool CheckIsGoldEnough(int needMoney)
	{
		if(GlobalGameData.TotalGoldCoin >= needMoney)
		{
			return true;
		}
		return false;
	}
}

/*
 * Shows the player's leaderboard ranks, either in the outer icons or inside pgRankPanel when it is
 * active. SubmitScore posts a score through PGHighScoreBinding and requests the best and last
 * ranks. GetUserRank stores the results and redraws, and GetUserRankFaild redraws in the failed
 * state. Each display method hides every state icon, then shows index 1 when offline, index 2 with
 * the numbers once ranks are known, or index 0 while they are not.
 */
using UnityEngine;

public class HighScoreController : MonoBehaviour 
{
	public static HighScoreController instance;
	
	public int RankCurrent;
	public int RankBest;
	
	public GameObject currentRankIcon;
	public GameObject totalRankIcon;
	
	/// <summary>
	/// The display methods index these arrays at 0, 1 and 2, so each needs at least three entries.
	/// </summary>
	public GameObject[] currentRankIconOut;
	public GameObject[] totalRankIconOut;
	public GameObject[] currentRankIconIn;
	public GameObject[] totalRankIconIn;
	public GameObject[] plusIcon;
	
	public SpriteText currentRankOut;
	public SpriteText totalRankOut;
	public SpriteText currentRankIn;
	public SpriteText totalRankIn;
	public SpriteText userNameText;
	public SpriteText currentScoreText;
	public SpriteText totalScoreText;
	
	public GameObject pgRankPanel;
	public bool isRegisteredUser;
	private PGHighScoreBinding usingIn;
	private bool isGetRank  = false;
	
	void Start () 
	{
		isRegisteredUser = GlobalGameData.isRegisteredUser;
		instance = this;
		
		usingIn = (PGHighScoreBinding)FindObjectOfType(typeof(PGHighScoreBinding)); 
		userNameText.Text = GlobalGameData.userName;
	}
	
	void UserRegisterRequest()
	{
		// Registration is skipped once the shared flag is set, whatever the local isRegisteredUser
		// copy says.
		if(GlobalGameData.isRegisteredUser)
		{
			return;
		}
		
		

	 		StartCoroutine( usingIn.autoCreatePlayerName(SystemInfo.deviceUniqueIdentifier,SystemInfo.deviceUniqueIdentifier ,
	                                    Application.systemLanguage.ToString(),Application.platform.ToString(),1));
		


	}
	
	//Registration Succeeded
	void RegisterSuccessfull(string userName)
 	{
		GlobalGameData.userName = userName;
		
		GlobalGameData.isRegisteredUser = true;
		
		PlayerPrefs.SetString("UserName",GlobalGameData.userName);
		
		if(GlobalGameData.isRegisteredUser)
		{
			PlayerPrefs.SetInt("IsRegisterUser",1);
		}
		else
		{
			PlayerPrefs.SetInt("IsRegisterUser",0);
		}
		
		userNameText.Text = GlobalGameData.userName;
     	Debug.Log("UseName::::::::::" + GlobalGameData.userName);
		
		
		
	 }
	
	
	public void SubmitScore(float scoreCurrent,float scoreBest)
	{
		// Distances are sent as tenths and truncated: 123.45 becomes 1234.
		int scoreCurrentInt = (int)(scoreCurrent*10);
		int scoreBestInt = (int)(scoreBest*10);
		
		// Clearing the flag first makes the redraw show the index 0 icon while online, until new
		// ranks arrive.
		isGetRank = false;
		DisplayRankOut();
		StartCoroutine( usingIn.postPlayerScore(GlobalGameData.userName, scoreCurrentInt.ToString(), usingIn.getModeID(HS_MODE.BASIC)));
		ApplyUserRank();
	}
	
	public void ApplyUserRank()
	{
		StartCoroutine( usingIn.getActualPlayerRank(GlobalGameData.userName,usingIn.getModeID(HS_MODE.BASIC),HS_SCORETYPE.BEST)); 
		StartCoroutine( usingIn.getActualPlayerRank(GlobalGameData.userName,usingIn.getModeID(HS_MODE.BASIC),HS_SCORETYPE.LAST));
	}
	
	public void GetUserRank(System.Collections.Generic.List<Score> score)
	{
		isGetRank = true;
		// A list may carry either score type. The display is redrawn only when a LAST entry is
		// processed, so a BEST entry alone updates RankBest without a redraw.
		foreach(Score tempScore in score)
		{
			Debug.Log("GetUserRank Result: pos:"+tempScore.position+", scoreType:"+tempScore.scoreType);
			if(tempScore.scoreType == HS_SCORETYPE.BEST)
			{
				RankBest = tempScore.position;
			}
			
			if(tempScore.scoreType == HS_SCORETYPE.LAST)
			{
				RankCurrent = tempScore.position;
				
								
				// A smaller number is a better position, and the last rank is never shown better
				// than the best: last 5 with best 12 becomes 12.
				if(RankCurrent < RankBest)
				{
					RankCurrent = RankBest;
					Debug.LogWarning("Get Wrong Rank");
				}
				
				
				if(pgRankPanel.active)
				{
					DisplayRankIn();
				}
				else
				{
					DisplayRankOut();
				}
			}
		}
	}
	
	public void GetUserRankFaild()
	{
		isGetRank = false;
		if(pgRankPanel.active)
		{
			DisplayRankIn();
		}
		else
		{
			DisplayRankOut();
		}
	}
	
	void HideRankObjOut()
	{
		for(int i = 0;i < currentRankIconOut.Length; i++)
		{
			currentRankIconOut[i].SetActiveRecursively(false);
		}
		
		for(int i = 0;i < totalRankIconOut.Length; i++)
		{
			totalRankIconOut[i].SetActiveRecursively(false);
		}
	}
	
	void HideRankObjIn()
	{
		for(int i = 0;i < currentRankIconIn.Length; i++)
		{
			currentRankIconIn[i].SetActiveRecursively(false);
		}
		
		for(int i = 0;i < totalRankIconIn.Length; i++)
		{
			totalRankIconIn[i].SetActiveRecursively(false);
		}
	}
	
	void UpdateRankText()
	{
		currentRankOut.Text = RankCurrent.ToString();
		totalRankOut.Text = RankBest.ToString();
		currentRankIn.Text = RankCurrent.ToString();
		totalRankIn.Text = RankBest.ToString();
		
		// The numbers are written first, then capped. The cap also overwrites the field, so a best
		// rank of 123456 is stored as 99999 and shown as 99999+.
		if(RankBest > 99999)
		{
			RankBest = 99999;
			totalRankOut.Text = RankBest+"+";
			totalRankIn.Text = RankBest+"+";
		}
		
		if(RankCurrent> 99999)
		{
			RankCurrent = 99999;
			currentRankOut.Text = RankCurrent+"+";
			currentRankIn.Text = RankCurrent+"+";
		}
	}
	
	void DisplayRankOut()
	{
		currentRankIcon.SetActiveRecursively(true);
		totalRankIcon.SetActiveRecursively(true);
		HideRankObjOut();
		HideRankObjIn();
		
		// Offline takes priority over any stored rank, so index 1 shows even when isGetRank is
		// true.
		if (Application.internetReachability == NetworkReachability.NotReachable) 
		{
	   		currentRankIconOut[1].SetActiveRecursively(true);
			totalRankIconOut[1].SetActiveRecursively(true);
		}
		else
		{	
			if(isGetRank)
			{
				currentRankIconOut[2].SetActiveRecursively(true);
				totalRankIconOut[2].SetActiveRecursively(true);		
				UpdateRankText();
			}
			else{
				currentRankIconOut[0].SetActiveRecursively(true);
				totalRankIconOut[0].SetActiveRecursively(true);	
			}
			
			
		}
		
	}
	
	void DisplayRankIn()
	{
		currentRankIcon.SetActiveRecursively(false);
		totalRankIcon.SetActiveRecursively(false);
		
		userNameText.Text = GlobalGameData.userName;
		
		HideRankObjOut();
		HideRankObjIn();
		
		
		if (Application.internetReachability == NetworkReachability.NotReachable) 
		{
	   		currentRankIconIn[1].SetActiveRecursively(true);
			totalRankIconIn[1].SetActiveRecursively(true);
		}
		else
		{	
			if(isGetRank)
			{
				currentRankIconIn[2].SetActiveRecursively(true);
				totalRankIconIn[2].SetActiveRecursively(true);		
				UpdateRankText();
			}
			else{
				currentRankIconIn[0].SetActiveRecursively(true);
				totalRankIconIn[0].SetActiveRecursively(true);	
			}
		}
		
		// Scores use the same tenths scale as SubmitScore: a run of 12.34 shows as 123.
		currentScoreText.Text = ((int)(GlobalGameData.CurrentRunDistance*10)).ToString();
		totalScoreText.Text = ((int)(GlobalGameData.BestRunDistance*10)).ToString();
	}
	
}

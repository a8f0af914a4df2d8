/*
 * Keeps one Game Center helper object alive across scene loads and gives static calls for
 * leaderboards, scores and achievements. The first instance to run Start subscribes to the
 * manager's load events and asks the local player to sign in, while any later instance destroys
 * itself.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShowGameCenter : MonoBehaviour {
	/// <summary>
	/// Static, so all instances share it and only the first Start sets it.
	/// </summary>
	private static bool created = false;
	private List<GameCenterLeaderboard> leaderboards;
	private List<GameCenterAchievementMetadata> achievementMetadata;
	public static bool Authenticated;

	void Awake() {
		DontDestroyOnLoad(transform.gameObject);
	}
	
	// Use this for initialization
	void Start () {	

		if (!created) {
			created = true;
			// Only the surviving instance attaches these handlers, which store the lists they
			// receive.
			GameCenterManager.categoriesLoaded += (leaderboards) => {
				print("Leaderboard Loaded" + leaderboards.Count);		
				this.leaderboards = leaderboards;
			};
			GameCenterManager.achievementMetadataLoaded += (achievementMetadata) => this.achievementMetadata = achievementMetadata;
			if (!Authenticated) {
				print("authenticateLocalPlayer");
				GameCenterBinding.authenticateLocalPlayer();
				// Set right after the request, not on a result, so it only records that sign-in
				// was asked for.
				Authenticated = true;
			}
		} else {
			Destroy(this.gameObject);
		}

	}

	public static void ShowLeaderboard()
	{
		GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);
	}

	public static void ShowLeaderboardWithID(string lbID)
    {
        GameCenterBinding.showLeaderboardWithTimeScopeAndLeaderboard(GameCenterLeaderboardTimeScope.AllTime, lbID);
    }

	public static void reportScore(string lbID , int score)
	{
        Debug.Log("about to report score for leaderboard: " + score + " to " + lbID); 
		GameCenterBinding.reportScore(score , lbID);
		
	}




	//--ACHIEVMENT 
	public static void ShowAchievement()
	{	
		GameCenterBinding.showAchievements();
	}

	//action achievment list
	public static void ReportAchievement(string identifier)
	{
		// Reports the achievement as fully complete (100 percent), then asks for the completion
		// banner.
		GameCenterBinding.reportAchievement(identifier , 100f);
		GameCenterBinding.showCompletionBannerForAchievements();
	
	}






	// Update is called once per frame
	void Update () {

	}
}

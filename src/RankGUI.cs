/*
 * Adds up fifty per-level values stored in PlayerPrefs and reports the total to the first Game
 * Center leaderboard. It also opens the weekly leaderboard view on the rank event. Start
 * subscribes to the category-loaded callback and the game event, and OnDestroy removes both. A
 * static flag limits the authentication attempt to one per run. The static list is shared by all
 * instances and is filled by LoadScore.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankGUI : MonoBehaviour {
	public EventType eventOn;
	public static List<GameCenterLeaderboard> leaderboards;
	public static bool logOneTime;
	
	
	
	
	public void EventListener(EventType eventType)
	{
		if(eventType==EventType.NONE)
			return;
		
		if(!GameCenterBinding.isGameCenterAvailable())
			return;
		
		// The configured trigger event becomes RANK_LOADED when the player is authenticated,
		// otherwise RANK_OFF.
		if (eventOn == eventType) 
		{
			if (GameCenterBinding.isPlayerAuthenticated ()) {
				GameGUI.GAME_EVENT (EventType.RANK_LOADED);
			} else {
				GameGUI.GAME_EVENT (EventType.RANK_OFF);
			}
		}
		
		if (eventType == EventType.RANK_LOADED) {			
			GameCenterBinding.loadLeaderboardCategoryTitles ();
			GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.Week);

		}

	}
	
	void OnDestroy()
	{
		// This mirrors Start, which subscribes to nothing when Game Center is unavailable.
		if(!GameCenterBinding.isGameCenterAvailable())
			return;

		GameGUI.GAME_EVENT -= EventListener;	
		GameCenterManager.categoriesLoaded -= LoadScore;
	}
	
	void LoadScore(List<GameCenterLeaderboard> leaderboards)
	{
		RankGUI.leaderboards = leaderboards;

		int total = 0;
		for (int i = 0; i < 50; i++) 
		{
			// Keys run from "1HGR" to "50HGR", and a missing key adds 0.
			total += PlayerPrefs.GetInt((i+1)+"HGR",0);
		}

		// The score is reported only when at least one leaderboard is known, and always to the
		// first one's category.
		if (RankGUI.leaderboards != null && RankGUI.leaderboards.Count > 0) 
		{
			GameCenterBinding.reportScore( total , RankGUI.leaderboards[0].categoryId);
		}


	}

	
	// Use this for initialization
	void Start () 
	{
		if(!GameCenterBinding.isGameCenterAvailable())
			return;

		GameCenterManager.categoriesLoaded += LoadScore;

		if (!logOneTime) {
			if (!GameCenterBinding.isPlayerAuthenticated ()) {
				GameCenterBinding.authenticateLocalPlayer ();			
				GameCenterBinding.loadLeaderboardCategoryTitles ();
			}
			logOneTime = true;
		}
		
		int total = 0;

		for (int i = 0; i<50; i++) 
		{
			total += PlayerPrefs.GetInt((i+1)+"HGR",0);
		}


		// If LoadScore has not run yet, the list is null and the report is left to LoadScore.
		if (RankGUI.leaderboards != null && RankGUI.leaderboards.Count > 0) 
		{
			GameCenterBinding.reportScore( total , RankGUI.leaderboards[0].categoryId);
		}
		
		
		GameGUI.GAME_EVENT += EventListener;
	}
}

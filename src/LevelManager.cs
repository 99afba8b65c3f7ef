/*
 * Tracks which races are open in each level and maps track display names to leaderboard IDs. Init
 * fills the leaderboard map on its first call and then seeds each level's unlock count in
 * PlayerPrefs. UnlockLevel raises that count, and IsLevelUnlocked compares the selected track
 * against it. Both of those methods read GameManager.SelectedLevel and SelectedTrack, so those
 * values must be set before the call.
 */
using UnityEngine;
using System.Collections.Generic;


public static class LevelManager 
{
	// LEADERBOARD DICTIONARY --------------------
	// ------------------------------------------
	public static Dictionary<string, string> Leaderboards = 
		new Dictionary<string, string>();
		 
	public static void Init()
	{
		// The count check stops repeated Init calls from adding the same keys again, which
		// Dictionary.Add would reject with an exception.
		if(Leaderboards.Count == 0)
		{
			// Set up the leaderboards here
			SetupLeaderboards();
		}

		BuildNew();
	}

	private static void SetupLeaderboards()
	{
		// Each value is the ID string that PostScore passes to PlayGameServices.submitScore for
		// that name.
		Leaderboards.Add("Stampede 1", "LEADERBOARD_ID_STAMPEDE_1");
		Leaderboards.Add("Stampede 2", "LEADERBOARD_ID_STAMPEDE_2");
		Leaderboards.Add("Stampede 3", "LEADERBOARD_ID_STAMPEDE_3");
		Leaderboards.Add("Stampede 4", "LEADERBOARD_ID_STAMPEDE_4");
		Leaderboards.Add("Stampede 5", "LEADERBOARD_ID_STAMPEDE_5");
		Leaderboards.Add("Stampede 6", "LEADERBOARD_ID_STAMPEDE_6");
		Leaderboards.Add("Baja 1", "LEADERBOARD_ID_BAJA_1");
		Leaderboards.Add("Baja 2", "LEADERBOARD_ID_BAJA_2");
		Leaderboards.Add("Baja 3", "LEADERBOARD_ID_BAJA_3");
		Leaderboards.Add("Baja 4", "LEADERBOARD_ID_BAJA_4");
		Leaderboards.Add("Baja 5", "LEADERBOARD_ID_BAJA_5");
		Leaderboards.Add("Baja 6", "LEADERBOARD_ID_BAJA_6");
		Leaderboards.Add("Baja 7", "LEADERBOARD_ID_BAJA_7");
		Leaderboards.Add("Baja 8", "LEADERBOARD_ID_BAJA_8");
		Leaderboards.Add("King of the Valleys 1", "LEADERBOARD_ID_KING_OF_THE_VALLEYS_1");
		Leaderboards.Add("King of the Valleys 2", "LEADERBOARD_ID_KING_OF_THE_VALLEYS_2");
		Leaderboards.Add("King of the Valleys 3", "LEADERBOARD_ID_KING_OF_THE_VALLEYS_3");
		Leaderboards.Add("King of the Valleys 4", "LEADERBOARD_ID_KING_OF_THE_VALLEYS_4");
		Leaderboards.Add("King of the Valleys 5", "LEADERBOARD_ID_KING_OF_THE_VALLEYS_5");
		Leaderboards.Add("King of the Valleys 6", "LEADERBOARD_ID_KING_OF_THE_VALLEYS_6");
		Leaderboards.Add("Badlands 1", "LEADERBOARD_ID_BADLANDS_1");
		Leaderboards.Add("Badlands 2", "LEADERBOARD_ID_BADLANDS_2");
		Leaderboards.Add("Badlands 3", "LEADERBOARD_ID_BADLANDS_3");
		Leaderboards.Add("Badlands 4", "LEADERBOARD_ID_BADLANDS_4");
		Leaderboards.Add("Badlands 5", "LEADERBOARD_ID_BADLANDS_5");
		Leaderboards.Add("Badlands 6", "LEADERBOARD_ID_BADLANDS_6");
		Leaderboards.Add("Outer Limits Short", "LEADERBOARD_ID_OUTER_LIMITS_SHORT");
		Leaderboards.Add("Outer Limits Long", "LEADERBOARD_ID_OUTER_LIMITS_LONG");
		Leaderboards.Add("Wrecking Ball Short", "LEADERBOARD_ID_WRECKING_BALL_SHORT");
		Leaderboards.Add("Wrecking Ball Long", "LEADERBOARD_ID_WRECKING_BALL_LONG");
		Leaderboards.Add("Backdoor Short", "LEADERBOARD_ID_BACKDOOR_SHORT");
		Leaderboards.Add("Backdoor Long", "LEADERBOARD_ID_BACKDOOR_LONG");
	}

	/// <summary>
	/// A default is written only where a key is absent, so stored progress survives; Baja starts at
	/// 8, Alaska at 6, Stampede at 1 and the rest at 0.
	/// </summary>
	public static void BuildNew()
	{
		if(!PlayerPrefs.HasKey("StampedeUnlocks"))
		{
			Debug.Log("Set new level unlocks");
			PlayerPrefs.SetInt("StampedeUnlocks", 1);
		}

		if(!PlayerPrefs.HasKey("BadlandsUnlocks"))
		{
			Debug.Log("Set new level unlocks");
			PlayerPrefs.SetInt("BadlandsUnlocks", 0);
		}

		if(!PlayerPrefs.HasKey("EnglandUnlocks"))
		{
			Debug.Log("Set new level unlocks");
			PlayerPrefs.SetInt("EnglandUnlocks", 0);
		}

		if(!PlayerPrefs.HasKey("KOHUnlocks"))
		{
			Debug.Log("Set new level unlocks");
			PlayerPrefs.SetInt("KOHUnlocks", 0);
		}

		if(!PlayerPrefs.HasKey("BajaUnlocks"))
		{
			Debug.Log("Set new level unlocks");
			PlayerPrefs.SetInt("BajaUnlocks", 8);
		}

		if(!PlayerPrefs.HasKey("AlaskaUnlocks"))
		{
			Debug.Log("Set new level unlocks");
			PlayerPrefs.SetInt("AlaskaUnlocks", 6);
		}
	}

	public static void UnlockLevel()
	{
		string levelPlayed = string.Empty;
		int levelUnlocked = 0;

		switch(GameManager.SelectedLevel)
		{
		case Levels.Alaska:
				levelPlayed = "AlaskaUnlocks";
				levelUnlocked = PlayerPrefs.GetInt (levelPlayed);
				break;

		case Levels.Baja:
				levelPlayed = "BajaUnlocks";
				levelUnlocked = PlayerPrefs.GetInt (levelPlayed);
				break;

		case Levels.Badlands:
				levelPlayed = "BadlandsUnlocks";
				levelUnlocked = PlayerPrefs.GetInt (levelPlayed);
				break;

		case Levels.England:
				levelPlayed = "EnglandUnlocks";
				levelUnlocked = PlayerPrefs.GetInt (levelPlayed);
				break;

		case Levels.KOH:
				levelPlayed = "KOHUnlocks";
				levelUnlocked = PlayerPrefs.GetInt (levelPlayed);
				break;

		case Levels.Stampede:
				levelPlayed = "StampedeUnlocks";
				levelUnlocked = PlayerPrefs.GetInt (levelPlayed);
				break;
		}

		// This method never lowers the count: with BadlandsUnlocks at 3 and SelectedTrack 2 the
		// value stays 3, while SelectedTrack 5 sets it to 5.
		if(levelUnlocked < GameManager.SelectedTrack)
		{
			PlayerPrefs.SetInt(levelPlayed, GameManager.SelectedTrack);
		}
	}

	/// <summary>
	/// True means the race can be played. A track is open when its number is no higher than the
	/// stored count.
	/// </summary>
	public static bool IsLevelUnlocked()
	{
		bool isUnlocked = false;

		int levelUnlocked = 0;
		
		switch(GameManager.SelectedLevel)
		{
		case Levels.Alaska:
			// GetInt returns 0 for a missing key, so if BuildNew has not run, a level reads as
			// locked for every track from 1 up.
			levelUnlocked = PlayerPrefs.GetInt ("AlaskaUnlocks");
			break;
			
		case Levels.Baja:
			levelUnlocked = PlayerPrefs.GetInt ("BajaUnlocks");
			break;
			
		case Levels.Badlands:
			levelUnlocked = PlayerPrefs.GetInt ("BadlandsUnlocks");
			break;
			
		case Levels.England:
			levelUnlocked = PlayerPrefs.GetInt ("EnglandUnlocks");
			break;
			
		case Levels.KOH:
			levelUnlocked = PlayerPrefs.GetInt ("KOHUnlocks");
			break;
			
		case Levels.Stampede:
			levelUnlocked = PlayerPrefs.GetInt ("StampedeUnlocks");
			break;
		}
		
		if(GameManager.SelectedTrack <= levelUnlocked)
		{
			// KOH tracks 1 to 3 need counts of at least 4, 5 and 6, the same values GetLevelLength
			// gives KOH in seasons 1 to 3. With KOHUnlocks at 4, track 1 is open, track 2 fails
			// because 5 <= 4 is false, and track 4 is open through the default case.
			if(GameManager.SelectedLevel == Levels.KOH)
			{
				// special cases for KOH
				switch(GameManager.SelectedTrack)
				{
				case 1:
					if(4 <= levelUnlocked)
						isUnlocked = true;
					break;
				case 2:
					if(5 <= levelUnlocked)
						isUnlocked = true;
					break;
				case 3:
					if(6 <= levelUnlocked)
						isUnlocked = true;
					break;
				default:
					isUnlocked = true;
					break;
				}
			}
			else
			{
				// other cases
				isUnlocked = true;
			}
		}
		
		return isUnlocked;
	}
}

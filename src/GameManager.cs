/*
 * Holds game-wide state in static fields: the selected mode, level and track, option toggles,
 * medal times, score and audio levels. GetLevelLength and GetSelectedTrackName both branch on
 * SelectedLevel, turning it into a track count or a track enum member name. SystemMemory reads the
 * device memory size once and caches it, and InitializeGPG starts Play Games sign-in with
 * callbacks that only log the result.
 */
using UnityEngine;
using System;

public static class GameManager
{
	public static bool isLoaded = false;
	public static bool inMenu = false;
	public static bool IsPaused = false;
	public static bool isFinalOfSeries;
	public static GameModes SelectedGameMode;
	public static Levels SelectedLevel = Levels.Baja;
	public static int SelectedTrack = 1;
	public static OptionsOnOff GFXMode;
	public static OptionsOnOff ProMode;
	public static OptionsOnOff HelmetMode;
	public static float goldTime;
	public static float silverTime;
	public static float bronzeTime;
	public static int points;
	public static float time;
	public static bool tuningFromGameplay;
	public static bool isFromGameplay;
	public static string Season1ParTimes;
	public static string Season2ParTimes;
	public static string Season3ParTimes;
	public static string TimeTrialsParTimes;
	public static string Tips;

	public static float SFX = 1f;
	public static float Music = 1f;

	private static int globalScale;
	public static bool HasGPGSVersion = false;
	public static bool GPGSSignedIn = false;
	public static bool HasInternet = false;
	
	private static int systemMemory = 0;

	public static int SystemMemory
	{
		get
		{
			// Zero also means "not read yet", so a device that reports 0 is queried again on every
			// read.
			if (systemMemory == 0)
			{
				systemMemory = SystemInfo.systemMemorySize;
			}
			return systemMemory;
		}
	}
	
	public static int GlobalScale
	{
		get
		{
			return globalScale;
		}
		set
		{
			// set the global scale
			globalScale = value;
		}
	}
	
	public static int GetLevelLength()
	{
		int trackLength = 0;
		// In time trials the count is the number of names in the level's track enum, so adding an
		// enum member changes the result; a level missing from the switch gives 0.
		if (GameManager.SelectedGameMode == GameModes.TimeTrials)
		{
			// find the track length from the enums
			switch (GameManager.SelectedLevel)
			{
			case Levels.Stampede:
				trackLength = Enum.GetNames (typeof (Stampede)).Length;
				break;
			case Levels.Badlands:
				trackLength = Enum.GetNames(typeof(Badlands)).Length;
				break;
			case Levels.England:
				trackLength = Enum.GetNames(typeof(England)).Length;
				break;
			case Levels.KOH:
				trackLength = Enum.GetNames(typeof(KOH)).Length;
				break;
			case Levels.Baja:
				trackLength = Enum.GetNames(typeof(Baja)).Length;
				break;
			case Levels.Alaska:
				trackLength = Enum.GetNames(typeof(Alaska)).Length;
				break;
			}
		}
		else
		{
			// Career mode uses fixed counts per season; for example, Season_2 with KOH gives 5.
			// Baja and Alaska, and any season other than the three listed, leave the result at 0.
			if(CareerManager.CareerProgress == Season.Season_1)
			{
				switch (GameManager.SelectedLevel)
				{
				case Levels.Stampede:
					trackLength = 2;
					break;
				case Levels.Badlands:
					trackLength = 2;
					break;
				case Levels.England:
					trackLength = 2;
					break;
				case Levels.KOH:
					trackLength = 4;
					break;
				}
			}
			else if(CareerManager.CareerProgress == Season.Season_2)
			{
				switch (GameManager.SelectedLevel)
				{
				case Levels.Stampede:
					trackLength = 4;
					break;
				case Levels.Badlands:
					trackLength = 4;
					break;
				case Levels.England:
					trackLength = 4;
					break;
				case Levels.KOH:
					trackLength = 5;
					break;
				}
			}
			else if(CareerManager.CareerProgress == Season.Season_3)
			{
				switch (GameManager.SelectedLevel)
				{
				case Levels.Stampede:
					trackLength = 6;
					break;
				case Levels.Badlands:
					trackLength = 6;
					break;
				case Levels.England:
					trackLength = 6;
					break;
				case Levels.KOH:
					trackLength = 6;
					break;
				}
			}
		}
		return trackLength;
	}
	
	public static string GetSelectedTrackName(bool forReadout) 
	{
		string trackName = string.Empty;
		switch (GameManager.SelectedLevel)
		{
			case Levels.Stampede:
				// Casting the int to the track enum and calling ToString gives the member's name,
				// or the number as digits if no member has that value.
				trackName = ((Stampede)GameManager.SelectedTrack).ToString();
				break;
			case Levels.Badlands:
				trackName = ((Badlands)GameManager.SelectedTrack).ToString();
				break;
			case Levels.England:
				trackName = ((England)GameManager.SelectedTrack).ToString();
				break;
			case Levels.KOH:
				trackName = ((KOH)GameManager.SelectedTrack).ToString();
				break;
			case Levels.Baja:
				trackName = ((Baja)GameManager.SelectedTrack).ToString();
				break;
			case Levels.Alaska:
				trackName = ((Alaska)GameManager.SelectedTrack).ToString();
				break;
			default:
				// An unlisted level gives an empty name; in readout mode this splits into one
				// empty part, TryParse fails, and the empty string is returned.
				trackName = string.Empty;
				break;
		}
		if (forReadout)
		{
			// A name such as Baja_3 splits into Baja and 3. Because 3 parses, the result starts as
			// 3_-_ and the loop appends every part except the last, joined by underscores and
			// stopping at the second-to-last part, giving 3_-_Baja.
			string[] parsedName = trackName.Split('_');
			// strip off the race number at the end and add at the beginning
			int raceNumber;
			bool hasRaceNumber = Int32.TryParse(parsedName[parsedName.Length-1], out raceNumber);
			if (hasRaceNumber)
			{
				trackName = raceNumber + "_-_";
				int i = 0;
				foreach (string name in parsedName)
				{
					if (i == parsedName.Length-2)
					{
						trackName = trackName + name;
						break;
					}
					trackName = trackName + name + "_";
					i++;
				}
			}
		}
		return trackName;
	}

	public static void InitializeGPG()
	{
		// Authentication goes through PlayGameServices, and both callbacks only write the message
		// to the log, so nothing here changes on success or failure.
		PlayGameServices.authenticate(AuthenticationPassed, AuthenticationFailed);
	}
	
	public static void AuthenticationFailed(string message)
	{
		Debug.Log("AuthenticationFailed: " + message);
	}
	
	public static void AuthenticationPassed(string message)
	{
		Debug.Log("AuthenticationPassed: " + message);
	}
}

/*
 * Submits the selected track's time to its Play Games leaderboard and keeps score and rank message
 * strings.
 */
using UnityEngine;

public static class PlayServicesManager
{
	public static string scoreMessage;
	public static string rankMessage;
	public static string PlayerID;

	public static void PostScore(float time)
	{
		// Using PlayGameServices to submit a high score.
		scoreMessage = string.Empty;
		rankMessage = string.Empty;

		// The lookup needs LevelManager.Init to have filled the map, and a name with no entry
		// makes the indexer throw. The time is truncated to milliseconds, so 83.4567 seconds
		// becomes 83456.
		PlayGameServices.submitScore( LevelManager.Leaderboards[GameManager.GetSelectedTrackName(false).Replace('_', ' ')], 
		                              (long)(time*1000));
	}
}

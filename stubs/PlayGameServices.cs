// Stand-in for the Play Games plugin's PlayGameServices, a sign-in and leaderboard service that is
// not here: there is no Play Games account on this machine, so sign-in always fails, and posted
// scores are kept in memory per leaderboard.
using System;
using System.Collections.Generic;

/// <summary>
/// Sign-in and leaderboard posts.
/// </summary>
public static class PlayGameServices
{
	private static readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();

	/// <summary>
	/// Starts sign-in; the answer comes through one of the two callbacks.
	/// </summary>
	public static void authenticate(Action<string> passed, Action<string> failed)
	{
		failed("no Play Games account on this machine");
	}

	public static void submitScore(string leaderboardId, long score)
	{
		if (!scores.ContainsKey(leaderboardId))
		{
			scores[leaderboardId] = new List<long>();
		}
		scores[leaderboardId].Add(score);
	}

	/// <summary>
	/// The scores posted on a leaderboard, oldest first.
	/// </summary>
	public static IList<long> scoresOn(string leaderboardId)
	{
		return scores.GetValueOrDefault(leaderboardId, new List<long>());
	}
}

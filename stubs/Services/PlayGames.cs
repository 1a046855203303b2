// Stand-in for the Play Games sign-in plug-in: player, scores and achievements kept in memory, no network.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The game subscribes to every plug-in event; sign-in and loading never fail here and no profile image
// is loaded, so those events are never raised.
#pragma warning disable CS0067

namespace Renromex
{
	public enum GPGLeaderboardTimeScope
	{
		AllTime
	}

	public class GPGScore
	{
		public string leaderboardId;
		public string formattedScore;
		public long rank;
		public long value;
		public string displayName;
		public string avatarUrl;
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action<List<GPGScore>> loadScoresSucceededEvent;
		public static event Action<string, string> loadScoresFailedEvent;
		public static event Action<string> profileImageLoadedAtPathEvent;

		internal static void OnAuthenticationSucceeded(string playerName)
		{
			authenticationSucceededEvent?.Invoke(playerName);
		}

		internal static void OnLoadScoresSucceeded(List<GPGScore> scores)
		{
			loadScoresSucceededEvent?.Invoke(scores);
		}
	}

	public static class PlayGameServices
	{
		private const string PlayerName = "Player";
		private static bool signedIn;
		private static Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
		private static List<string> achievements = new List<string>();

		public static bool isSignedIn()
		{
			return signedIn;
		}

		public static void authenticate()
		{
			signedIn = true;
			GPGManager.OnAuthenticationSucceeded(PlayerName);
		}

		public static void submitScore(string leaderboardId, long score)
		{
			if (!scores.ContainsKey(leaderboardId))
			{
				scores[leaderboardId] = new List<long>();
			}
			scores[leaderboardId].Add(score);
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			if (!achievements.Contains(achievementId))
			{
				achievements.Add(achievementId);
			}
		}

		public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalBestOnly)
		{
			List<GPGScore> result = new List<GPGScore>();
			if (scores.ContainsKey(leaderboardId))
			{
				// timeScope, isSocial and personalBestOnly are ignored. Every score ever submitted
				// is listed, best first and ranked 1, 2, 3 and so on, all under one player, where
				// Play Games keeps only each player's best score.
				foreach (long value in scores[leaderboardId].OrderByDescending(v => v))
				{
					result.Add(new GPGScore { leaderboardId = leaderboardId, formattedScore = value.ToString(), rank = result.Count + 1, value = value, displayName = PlayerName, avatarUrl = string.Empty });
				}
			}
			GPGManager.OnLoadScoresSucceeded(result);
		}

		public static void showLeaderboards()
		{
			// Only logs the scores; Play Games shows its own leaderboard screen.
			Debug.Log("PlayGameServices.showLeaderboards: " + string.Join("; ", scores.Select(s => s.Key + ": " + string.Join(", ", s.Value.OrderByDescending(v => v)))));
		}

		public static void showAchievements()
		{
			Debug.Log("PlayGameServices.showAchievements: " + string.Join(", ", achievements));
		}
	}
}

// Stand-in for Google Play Games (GooglePlayGames), a sign-in service that cannot be reached here:
// once activated it is the social platform, signs the player in at once, keeps the best score
// reported to each leaderboard and prints the leaderboard or the achievements when they are shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : SocialPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
		readonly Dictionary<string, long> best = new Dictionary<string, long>();

		public static void Activate() => Social.Active = Instance;

		protected internal override bool SignIn() => true;

		public override void ReportScore(long score, string board, Action<bool> callback)
		{
			best[board] = Math.Max(score, best.GetValueOrDefault(board));
			callback(true);
		}

		public void ShowLeaderboardUI(string board)
		{
			Console.WriteLine("[leaderboard] " + board + ": " + (best.TryGetValue(board, out long score) ? "best " + score : "no score yet"));
		}

		public override void ShowAchievementsUI() => Console.WriteLine("[achievements] none unlocked");
	}
}

// Stand-in for the Google Play Games sign-in service, not the service: sign-in always succeeds, and the
// best score of each leaderboard is kept in memory and printed when that leaderboard is shown.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {

		static PlayGamesPlatform instance;
		readonly Dictionary<string, long> best = new Dictionary<string, long>();

		/// <summary>Makes this platform Social.Active.</summary>
		public static PlayGamesPlatform Activate() {
			if (instance == null) {
				instance = new PlayGamesPlatform();
			}
			Social.Active = instance;
			return instance;
		}

		public ILocalUser localUser {
			get { return this; }
		}

		public void Authenticate(Action<bool> callback) {
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			long old;
			best[board] = best.TryGetValue(board, out old) ? Math.Max(old, score) : score;
			Engine.Log("score " + score + " reported to " + board);
			callback(true);
		}

		public void ShowLeaderboardUI(string board) {
			long score;
			best.TryGetValue(board, out score);
			Engine.Log("leaderboard " + board + " best " + score);
		}
	}
}

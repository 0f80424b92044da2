// Stand-in for the Google Play Games plug-in: a local account that keeps achievements and scores in
// memory and prints them. No service is reached.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform {
		private static PlayGamesPlatform instance;
		private static bool debugLogEnabled = true;
		private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		// What was recorded, by id: progress and best scores kept, steps added up.
		public readonly Dictionary<string, double> progress = new Dictionary<string, double>();
		public readonly Dictionary<string, int> steps = new Dictionary<string, int>();
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static PlayGamesPlatform Instance {
			get {
				if (instance == null) {
					instance = new PlayGamesPlatform();
				}
				return instance;
			}
		}

		public static bool DebugLogEnabled {
			get { return debugLogEnabled; }
			set { debugLogEnabled = value; }
		}

		public static void Activate() {
			Social.Active = Instance;
		}

		public ILocalUser localUser {
			get { return user; }
		}

		public void ReportProgress(string id, double value, Action<bool> callback) {
			if (user.authenticated) {
				progress[id] = Math.Max(value, Recorded(progress, id));
			}
			Answer(callback, "achievement " + id + " at " + value + "%");
		}

		public void IncrementAchievement(string id, int stepsToAdd, Action<bool> callback) {
			if (user.authenticated) {
				steps[id] = Recorded(steps, id) + stepsToAdd;
			}
			Answer(callback, "achievement " + id + " +" + stepsToAdd + " steps");
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			if (user.authenticated) {
				scores[board] = Math.Max(score, Recorded(scores, board));
			}
			Answer(callback, "leaderboard " + board + " score " + score);
		}

		/// <summary>
		/// Only writes the recorded achievements to the log, and only while signed in, where the
		/// plug-in opens its achievements screen.
		/// </summary>
		public void ShowAchievementsUI() {
			if (user.authenticated) {
				foreach (var achievement in progress) {
					Debug.Log("[Play Games] achievement " + achievement.Key + " " + achievement.Value + "%");
				}
				foreach (var achievement in steps) {
					Debug.Log("[Play Games] achievement " + achievement.Key + " " + achievement.Value + " steps");
				}
			}
		}

		public void ShowLeaderboardUI() {
			foreach (string board in scores.Keys) {
				ShowLeaderboardUI(board);
			}
		}

		public void ShowLeaderboardUI(string board) {
			if (user.authenticated) {
				Debug.Log("[Play Games] leaderboard " + board + " best " + Recorded(scores, board));
			}
		}

		public void SignOut() {
			user.authenticated = false;
		}

		// Signed out, nothing is recorded or printed and the answer is false.
		private void Answer(Action<bool> callback, string line) {
			if (user.authenticated) {
				Debug.Log("[Play Games] " + line);
			}
			if (callback != null) {
				callback(user.authenticated);
			}
		}

		private static T Recorded<T>(Dictionary<string, T> recorded, string id) {
			T value;
			recorded.TryGetValue(id, out value);
			return value;
		}
	}
}

namespace GooglePlayGames.BasicApi {
	public class PlayGamesLocalUser : ILocalUser {
		public bool authenticated;
		// Set by a test's own call: sign-ins fail.
		public bool refuse;

		/// <summary>
		/// Any call signs the local player in unless refuse is set, with no account picker, unlike
		/// the plug-in, which signs in a Google account.
		/// </summary>
		public void Authenticate(Action<bool> callback) {
			authenticated = !refuse;
			Debug.Log("[Play Games] sign-in " + (authenticated ? "local player" : "refused"));
			callback(authenticated);
		}
	}
}

// Stand-in for the Google Play Games plug-in: the platform behind Social, its sign-in and its
// reports. Nothing reaches the service; each call prints one line.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform {
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance;
		PlayGamesLocalUser user = new PlayGamesLocalUser();

		/// <summary>
		/// Makes the platform the engine's Social.Active.
		/// </summary>
		public static PlayGamesPlatform Activate() {
			Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return user; } }

		public void ReportScore(long score, string board, Action<bool> callback) {
			Console.WriteLine("Play Games: score " + score + " to " + board);
			callback(user.authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Console.WriteLine("Play Games: " + achievementID + " at " + progress);
			callback(user.authenticated);
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback) {
			Console.WriteLine("Play Games: " + achievementID + " up " + steps);
			callback(user.authenticated);
		}

		public void ShowAchievementsUI() { Console.WriteLine("Play Games: achievements shown"); }
		public void ShowLeaderboardUI() { Console.WriteLine("Play Games: leaderboard shown"); }

		public void SignOut() {
			Console.WriteLine("Play Games: signed out");
			user.authenticated = false;
		}
	}
}

namespace GooglePlayGames.BasicApi {
	public class PlayGamesLocalUser : ILocalUser {
		public bool authenticated { get; internal set; }

		/// <summary>
		/// Sign-in always succeeds at once here. The real plug-in goes to the Play Games service
		/// and can call back false.
		/// </summary>
		public void Authenticate(Action<bool> callback) {
			Console.WriteLine("Play Games: signed in");
			authenticated = true;
			callback(true);
		}
	}
}

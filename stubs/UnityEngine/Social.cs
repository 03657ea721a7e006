// Stand-in for the Unity engine: Social (Game Center): a local player signs in; progress is kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string userName { get; }
		string id { get; }
		bool underage { get; }
	}

	// A leaderboard's score; the game reports none, so a board loads empty.
	public interface IScore { }
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }
			public string userName { get { return authenticated ? "Player" : ""; } }
			public string id { get { return authenticated ? "local-player" : ""; } }
			public bool underage { get { return false; } }
			public void Authenticate(Action<bool> callback) { authenticated = true; if (callback != null) callback(true); }
		}

		static LocalUser user = new LocalUser();

		// Progress reported per achievement id.
		public static readonly Dictionary<string, double> ReportedProgress = new Dictionary<string, double>();

		internal static void Reset() { user = new LocalUser(); ReportedProgress.Clear(); }

		public static ILocalUser localUser { get { return user; } }

		public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			if (callback != null) callback(new IScore[0]);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			ReportedProgress[achievementID] = progress;
			if (callback != null) callback(true);
		}

		// The Game Center views: nothing to show here.
		public static void ShowLeaderboardUI() { }
		public static void ShowAchievementsUI() { }
	}
}

// Stand-in for the Unity engine's Social API and for Google Play Games. Authenticate signs in
// one local player whose id and name are EngineHost settings (a test can make it fail);
// reported scores and achievement progress are kept so they can be read; the Show*UI calls
// only log.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
	}

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		Texture2D image { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser { get { return Active.localUser; } }
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform s_instance;
		readonly LocalUser m_localUser = new LocalUser();

		// Stand-in state: the last score per leaderboard and the last progress per achievement.
		public static readonly Dictionary<string, long> reportedScores = new Dictionary<string, long>();
		public static readonly Dictionary<string, double> reportedProgress = new Dictionary<string, double>();

		public static PlayGamesPlatform Instance
		{
			get { return s_instance ?? (s_instance = new PlayGamesPlatform()); }
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return m_localUser; } }

		public string GetUserId() { return m_localUser.authenticated ? m_localUser.id : "0"; }
		public string GetUserImageUrl() { return m_localUser.authenticated ? EngineHost.localPlayerImageUrl : null; }
		public void SignOut() { m_localUser.authenticated = false; }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (m_localUser.authenticated) reportedScores[board] = score;
			Answer(callback, m_localUser.authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (m_localUser.authenticated) reportedProgress[achievementID] = progress;
			Answer(callback, m_localUser.authenticated);
		}

		public void ShowLeaderboardUI() { Debug.Log("PlayGamesPlatform.ShowLeaderboardUI"); }
		public void ShowAchievementsUI() { Debug.Log("PlayGamesPlatform.ShowAchievementsUI"); }

		static void Answer(Action<bool> callback, bool bResult)
		{
			if (callback != null) EngineHost.Post(() => callback(bResult));
		}

		internal static void ResetStandIn()
		{
			s_instance = null;
			reportedScores.Clear();
			reportedProgress.Clear();
		}

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public string userName { get { return authenticated ? EngineHost.localPlayerName : string.Empty; } }
			public string id { get { return EngineHost.localPlayerId; } }
			public Texture2D image { get { return authenticated ? new Texture2D(96, 96) { name = userName } : null; } }

			public void Authenticate(Action<bool> callback)
			{
				EngineHost.Post(() =>
				{
					authenticated = !EngineHost.signInFails;
					callback(authenticated);
				});
			}
		}
	}
}


// Stand-in for the Play Games plugin's platform: the Social API's calls go to the client that
// the first commit's PlayGamesClientFactory picks.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform sInstance;
		readonly IPlayGamesClient mClient;
		readonly PlayGamesLocalUser mLocalUser;

		PlayGamesPlatform(IPlayGamesClient client)
		{
			mClient = client;
			mLocalUser = new PlayGamesLocalUser(client);
		}

		public static PlayGamesPlatform Instance =>
			sInstance ?? (sInstance = new PlayGamesPlatform(PlayGamesClientFactory.GetPlatformPlayGamesClient(PlayGamesClientConfiguration.DefaultConfiguration)));

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		/// <summary>For the example: a new process has no platform yet.</summary>
		public static void Reset() { sInstance = null; }

		public ILocalUser localUser => mLocalUser;

		public void Authenticate(Action<bool> callback, bool silent) { mClient.Authenticate(callback, silent); }

		public void SignOut() { mClient.SignOut(); }

		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
			LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			mClient.LoadScores(leaderboardId, start, rowCount, collection, timeSpan, callback);
		}

		public void ReportScore(long score, string board, Action<bool> callback) { mClient.SubmitScore(board, score, callback); }

		/// <summary>Progress 100 unlocks the achievement.</summary>
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			// Progress under 100 only answers false here, while the plugin reveals an achievement
			// on progress 0.
			if (progress >= 100) mClient.UnlockAchievement(achievementID, callback);
			else callback(false);
		}

		public void ShowLeaderboardUI() { mClient.ShowLeaderboardUI(); }

		public void ShowAchievementsUI() { mClient.ShowAchievementsUI(); }

		public ILeaderboard CreateLeaderboard() => new PlayGamesLeaderboard(mClient);
	}

	class PlayGamesLocalUser : ILocalUser
	{
		readonly IPlayGamesClient mClient;
		public PlayGamesLocalUser(IPlayGamesClient client) { mClient = client; }
		public bool authenticated => mClient.IsAuthenticated();
	}

	class PlayGamesLeaderboard : ILeaderboard
	{
		readonly IPlayGamesClient mClient;
		public PlayGamesLeaderboard(IPlayGamesClient client) { mClient = client; }
		public string id { get; set; }
		public Range range { get; set; }
		public IScore[] scores { get; private set; } = new IScore[0];

		public void LoadScores(Action<bool> callback)
		{
			mClient.LoadScores(id, LeaderboardStart.TopScores, range.count, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, data =>
			{
				scores = data.Scores;
				callback(data.Valid);
			});
		}
	}

	public class PlayGamesScore : IScore
	{
		public PlayGamesScore(string leaderboardId, string userId, long score)
		{
			leaderboardID = leaderboardId;
			userID = userId;
			value = score;
		}

		public string leaderboardID { get; }
		public long value { get; }
		public string userID { get; }
	}
}

// Stand-in for the Play Games plugin's clients: the client interface, the editor's DummyClient, and
// a NativeClient that stands in for the sign-in and leaderboard service, holding one local
// player's sign-in, each board's best score per player and the unlocked achievements.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.Android;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using Logger = GooglePlayGames.OurUtils.Logger;

namespace GooglePlayGames.OurUtils
{
	public static class Logger
	{
		public static void d(string msg) { UnityEngine.Debug.Log("Play Games: " + msg); }
	}
}

namespace GooglePlayGames.Android
{
	public class AndroidClient { }
}

namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public static readonly PlayGamesClientConfiguration DefaultConfiguration = new PlayGamesClientConfiguration();
	}

	public enum LeaderboardStart { TopScores, PlayerCentered }

	public enum LeaderboardCollection { Public }

	public enum LeaderboardTimeSpan { AllTime }

	public class LeaderboardScoreData
	{
		public bool Valid;
		public IScore[] Scores = new IScore[0];
		public IScore PlayerScore;
	}

	public interface IPlayGamesClient
	{
		void Authenticate(Action<bool> callback, bool silent);
		bool IsAuthenticated();
		void SignOut();
		void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
			LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback);
		void SubmitScore(string leaderboardId, long score, Action<bool> callback);
		void UnlockAchievement(string achievementId, Action<bool> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}

	/// <summary>The editor's client: sign-in fails and every other call answers nothing.</summary>
	public class DummyClient : IPlayGamesClient
	{
		public void Authenticate(Action<bool> callback, bool silent)
		{
			Logger.d("DummyClient.Authenticate");
			callback(false);
		}

		public bool IsAuthenticated()
		{
			Logger.d("DummyClient.IsAuthenticated");
			return false;
		}

		public void SignOut() { Logger.d("DummyClient.SignOut"); }

		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
			LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			Logger.d("DummyClient.LoadScores");
		}

		public void SubmitScore(string leaderboardId, long score, Action<bool> callback) { Logger.d("DummyClient.SubmitScore"); }

		public void UnlockAchievement(string achievementId, Action<bool> callback) { Logger.d("DummyClient.UnlockAchievement"); }

		public void ShowLeaderboardUI() { Logger.d("DummyClient.ShowLeaderboardUI"); }

		public void ShowAchievementsUI() { Logger.d("DummyClient.ShowAchievementsUI"); }
	}
}

namespace GooglePlayGames.Native
{
	public class NativeClient : IPlayGamesClient
	{
		const string PlayerId = "player";
		/// <summary>
		/// Scores live only in this process's memory, under one fixed player id, instead of on the
		/// Play Games servers.
		/// </summary>
		readonly Dictionary<string, Dictionary<string, long>> mBoards = new Dictionary<string, Dictionary<string, long>>();
		readonly SortedSet<string> mUnlocked = new SortedSet<string>();
		bool mSignedIn;
		bool mRemembered;

		/// <summary>
		/// Both arguments are ignored; nothing connects to the service.
		/// </summary>
		public NativeClient(PlayGamesClientConfiguration configuration, AndroidClient androidClient) { }

		/// <summary>An interactive sign-in succeeds; a silent one only while the player is remembered.</summary>
		public void Authenticate(Action<bool> callback, bool silent)
		{
			// An interactive sign-in always succeeds here, and a silent one only after an
			// interactive one and before SignOut; the real service can fail or be cancelled.
			mRemembered |= !silent;
			mSignedIn = mRemembered;
			callback(mSignedIn);
		}

		public bool IsAuthenticated() => mSignedIn;

		public void SignOut() { mSignedIn = mRemembered = false; }

		Dictionary<string, long> Board(string leaderboardId)
		{
			if (!mBoards.TryGetValue(leaderboardId, out Dictionary<string, long> board)) mBoards[leaderboardId] = board = new Dictionary<string, long>();
			return board;
		}

		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
			LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			if (!mSignedIn)
			{
				callback(new LeaderboardScoreData());
				return;
			}
			Dictionary<string, long> board = Board(leaderboardId);
			callback(new LeaderboardScoreData
			{
				Valid = true,
				Scores = board.OrderByDescending(s => s.Value).Take(rowCount).Select(s => (IScore)new PlayGamesScore(leaderboardId, s.Key, s.Value)).ToArray(),
				PlayerScore = board.TryGetValue(PlayerId, out long own) ? new PlayGamesScore(leaderboardId, PlayerId, own) : null
			});
		}

		/// <summary>Keeps the player's best on the board; fails while signed out.</summary>
		public void SubmitScore(string leaderboardId, long score, Action<bool> callback)
		{
			if (mSignedIn)
			{
				Dictionary<string, long> board = Board(leaderboardId);
				if (!board.TryGetValue(PlayerId, out long best) || score > best) board[PlayerId] = score;
				Logger.d("score " + score + " reported to " + leaderboardId);
			}
			callback(mSignedIn);
		}

		public void UnlockAchievement(string achievementId, Action<bool> callback)
		{
			if (mSignedIn && mUnlocked.Add(achievementId)) Logger.d("achievement unlocked: " + achievementId);
			callback(mSignedIn);
		}

		/// <summary>
		/// The boards are written to the log instead of the plugin's leaderboard screen being
		/// opened.
		/// </summary>
		public void ShowLeaderboardUI()
		{
			Logger.d("leaderboards: " + string.Join("; ", mBoards.Select(board =>
				board.Key + " " + string.Join(", ", board.Value.OrderByDescending(s => s.Value).Select(s => s.Key + " " + s.Value)))));
		}

		/// <summary>
		/// The achievements are logged instead of being shown on the plugin's achievements screen.
		/// </summary>
		public void ShowAchievementsUI() { Logger.d("achievements: " + string.Join(", ", mUnlocked)); }
	}
}

/*
 * Each test boots with a platform argument, or with none, which gives the Android client. It then
 * checks sign-in through the LOGIN/LOGOUT field and the leaderboard and achievement visibility in
 * the status line, and checks reports, unlocks, screens and ads through the lines the game
 * printed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J14 to J19 of shared/JOBS.md, on the Play Games and Mobile Ads stand-ins.</summary>
public class OnlineTests
{
	[Fact]
	public void TheEditorGetsTheDummyClientAndStaysSignedOut()
	{
		Game.Start("--platform", "Editor");
		Assert.Contains("Creating IPlayGamesClient in editor, using DummyClient.", Game.Printed);
		// Clicking login in the editor leaves the game signed out.
		Assert.Contains("| LOGIN | leaderboard hidden | achievements hidden |", Game.Run("click login"));
	}

	[Fact]
	public void OnAndroidTheSilentSignInFailsAtFirstAndLoginToggles()
	{
		// Without a platform argument the game starts signed out. Each click on login then
		// switches between signed in and signed out.
		Assert.Contains("| LOGIN | leaderboard hidden | achievements hidden |", Game.Start());
		Assert.Contains("Creating Android IPlayGamesClient Client", Game.Printed);
		Assert.Contains("| LOGOUT | leaderboard shown | achievements shown |", Game.Run("click login"));
		Assert.Contains("| LOGIN | leaderboard hidden | achievements hidden |", Game.Run("click login"));
	}

	[Fact]
	public void TheScreensOpenOnlyWhileSignedIn()
	{
		Game.Start();
		Game.Run("click leaderboard");
		Game.Run("click achievements");
		// Neither screen prints anything while signed out. Once signed in, each click prints
		// exactly one line.
		Assert.Equal(0, Game.Lines("leaderboards:") + Game.Lines("achievements:"));
		Game.Run("click login");
		Game.Run("click leaderboard");
		Game.Run("click achievements");
		Assert.Equal(1, Game.Lines("Play Games: leaderboards: YOUR_LEADERBOARD_ID"));
		Assert.Equal(1, Game.Lines("Play Games: achievements:"));
	}

	[Fact]
	public void ASignedInRunIsReportedAndUnlocksTheAchievementsItReached()
	{
		Game.Start();
		Game.Run("click login");
		Game.RunTo(450);
		Assert.Equal(1, Game.Lines("score 450 reported to YOUR_LEADERBOARD_ID"));
		// A run of 450 unlocks three achievements, one of them the 400 one, and reports its score
		// once.
		Assert.Equal(3, Game.Lines("achievement unlocked: YOUR_ACHIEVEMENT_ID_"));
		Assert.Equal(1, Game.Lines("unlocked: YOUR_ACHIEVEMENT_ID_400"));
	}

	[Fact]
	public void SignedOutRunsStayLocalAndSignInBringsTheOnlineBest()
	{
		Game.Start();
		Game.Run("click login");
		Game.RunTo(50);
		Game.Run("click login");
		Game.RunTo(120);
		// Only the signed-in run of 50 is reported, while the signed-out run of 120 becomes the
		// local best. Signing in again replaces the shown best with 50.
		Assert.Equal(1, Game.Lines("reported"));
		Assert.Contains("| BEST DISTANCE: 120 |", Game.Status());
		Assert.Contains("| BEST DISTANCE: 50 |", Game.Run("click login"));
	}

	[Fact]
	public void AnIPhoneRunIsNotReported()
	{
		Game.Start("--platform", "IPhonePlayer");
		Game.Run("click login");
		Game.RunTo(450);
		Assert.Equal(0, Game.Lines("reported") + Game.Lines("unlocked"));
	}

	[Fact]
	public void TheFifthReturnToTheMenuShowsTheLoadedAd()
	{
		Game.Start();
		Assert.Equal(1, Game.Lines("ad loaded"));
		for (int run = 1; run <= 10; run++)
		{
			Game.RunTo(0);
			// Integer division gives the expected show count: runs 1 to 4 show none, run 5 the
			// first ad and run 10 the second. A second load is expected from run 6 onward.
			Assert.Equal(run / 5, Game.Lines("interstitial ad shown"));
			Assert.Equal(run < 6 ? 1 : 2, Game.Lines("ad loaded"));
		}
	}

	[Fact]
	public void TheInspectorColoursGoOnAtStartAndAgainOnRetrieve()
	{
		Game.Start();
		ColorMgr colors = Game.UI.GetComponent<ColorMgr>();
		SpriteRenderer sprite = Game.Player.GetChild(0).GetComponent<SpriteRenderer>();
		void Applied()
		{
			foreach (Text label in new[] { colors.localScoreLabel, colors.counterText, colors.pauseButtonText, colors.rotateText })
				Assert.Equal(colors.primaryLabelColor, label.color);
			Assert.Equal(colors.primaryLabelColor, colors.arrowLeft.color);
			Assert.Equal(colors.primaryLabelColor, colors.playButton.GetComponent<Image>().color);
			Assert.Equal(colors.primaryLabelColor, colors.resumeButton.GetComponent<Image>().color);
			Assert.Equal(colors.secondaryLabelColor, colors.globalScores.color);
			Assert.Equal(colors.playerColor, sprite.color);
			Assert.Equal(colors.playerColor, colors.particleMaterial.color);
		}
		Applied();
		// The label and the sprite are blackened so that the refresh has something to reapply,
		// which it does within one 0.02 s step.
		colors.localScoreLabel.color = sprite.color = new Color(0, 0, 0);
		Game.Run("click refresh");
		Game.Run("wait 0.02");
		Applied();
	}

	[Fact]
	public void OnIPhoneTheHighscoresBoardFillsTheNamesAndScores()
	{
		Game.Start("--platform", "IPhonePlayer");
		ColorMgr colors = Game.UI.GetComponent<ColorMgr>();
		Assert.Equal("NO PLAYERS FOUND", colors.globalPlayers.text);
		Assert.Equal("", colors.globalScores.text);

		Game.Run("click login");
		// The callback checks that the report succeeds while signed in. After the refresh, the
		// board lists the one entry as "1. player" with 77.
		Social.ReportScore(77, "highscores", success => Assert.True(success));
		Game.Run("click refresh");
		Game.Run("wait 0.02");
		Assert.Equal("1. player\n", colors.globalPlayers.text);
		Assert.Equal("77\n", colors.globalScores.text);
	}
}

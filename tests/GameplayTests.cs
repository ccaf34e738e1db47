/*
 * Each test boots the game afresh through Game, drives it with text commands such as wait, click,
 * hold, touch, type and focus, then checks the status line that Run returns or scene objects
 * looked up by name. The status line starts with the mode ("loading", "menu", "game" or
 * "game+pause") and carries fields such as the distance, the best distance, the instructions, the
 * obstacle count and the player's position and angle. Many expected values below follow from a
 * fall speed of 1 per second at angle 0.
 */
using UnityEngine;
using Xunit;

/// <summary>J1 to J13 of shared/JOBS.md, through the scenes the example builds.</summary>
public class GameplayTests
{
	[Fact]
	public void LoadingStaysUpOneSecondThenMainStartsItsScripts()
	{
		// Boot alone does not wait, so the loading screen is still up at 0.95 s and the menu is up
		// by 1.05 s, with an empty distance field and a best of 0.
		Game.Boot();
		Assert.Equal("loading", Game.Run("wait 0.95"));
		Assert.StartsWith("menu | distance  | BEST DISTANCE: 0 |", Game.Run("wait 0.1"));
	}

	/// <summary>
	/// The expected view rects come from fitting 9:16, which is about 0.5625 wide per unit high.
	/// For example, 1080x2160 has ratio 0.5, so the view spans the full width, its height is 0.5 /
	/// 0.5625 ≈ 0.889, and it starts at y (1 - 0.889) / 2 ≈ 0.056.
	/// </summary>
	[Theory]
	[InlineData("1080x2160", "camera (0.000, 0.056, 1.000, 0.889)")]
	[InlineData("1920x1080", "camera (0.342, 0.000, 0.316, 1.000)")]
	[InlineData("1080x1920", "camera (0.000, 0.000, 1.000, 1.000)")]
	public void TheCameraLetterboxesTo9By16(string screen, string view)
	{
		Assert.EndsWith(view, Game.Start("--screen", screen));
	}

	[Fact]
	public void TheMenuSpinsThePlayerAndShowsTheStoredBest()
	{
		Assert.Contains("instructions hidden", Game.Start());
		float angle = Game.Angle;
		Game.Run("wait 0.75");
		// A 90 degree turn in 0.75 s means the menu spins the player at 120 degrees per second.
		Assert.Equal(angle + 90, Game.Angle, 0.5);

		Game.Boot();
		// The best is set after Boot but before the loading second ends, and the menu still shows
		// 42, so the stored best is read when the menu starts, not at boot.
		PlayerPrefs.SetInt("playerScore", 42);
		Assert.StartsWith("menu | distance  | BEST DISTANCE: 42 |", Game.Run("wait 1.1"));
	}

	[Fact]
	public void PlayStoresTheNameAndMovesThePlayerIntoPlace()
	{
		Game.Start();
		Game.Run("type ANNA");
		Assert.Contains("instructions shown", Game.Run("click play"));
		Assert.False(Game.UI.isPlaying);
		// After 1 s the player has been moved into place at (0, 2) with angle 0, and only then
		// does isPlaying turn true.
		Assert.Contains("player (0.00, 2.00) 0.0 |", Game.Run("wait 1"));
		Assert.True(Game.UI.isPlaying && !Game.UI.isDead);
		Assert.Equal("ANNA", PlayerPrefs.GetString("playerName"));

		Game.Run("type");
		// Clicking play with an empty name keeps the stored name "ANNA".
		Assert.StartsWith("game | distance 0 |", Game.Run("click play"));
		Assert.Equal("ANNA", PlayerPrefs.GetString("playerName"));
	}

	[Fact]
	public void ArrowsAndTouchHalvesTurnThePlayer()
	{
		Game.Start();
		Game.Play();
		Game.Run("hold left 0.45");
		// Holding for 0.45 s turns the player 45 degrees, so it turns at 100 degrees per second.
		Assert.Equal(45, Game.Angle, 0.5);
		Game.Run("hold right 0.45");
		Assert.Equal(0, Game.Angle, 0.5);
		Game.Run("touch 100 500 0.45");
		Assert.Equal(45, Game.Angle, 0.5);
		Game.Run("touch 1000 500 0.45");
		Assert.Equal(0, Game.Angle, 0.5);
		// Neither a touch at y 1900 nor a touch at x 540 turns the player, so the angle stays 0.
		Game.Run("touch 100 1900 1");
		Game.Run("touch 540 500 1");
		Assert.Equal(0, Game.Angle, 0.5);
	}

	[Fact]
	public void TheAngleSetsFallSpeedAndDrift()
	{
		Game.Start();
		Game.Play();
		// The run's first fixed steps still count the menu's fall speed of 3.
		Game.Run("wait 0.1");
		void OneSecond(float fall, float drift)
		{
			float x = Game.Player.position.x, distance = Game.Distance.distance;
			Game.Run("wait 1");
			Assert.Equal(fall, Game.Distance.distance - distance, 0.05);
			Assert.Equal(drift, Game.Player.position.x - x, 0.05);
		}
		// Expected rates per second: at angle 0 the player falls 1 and drifts 0; at 45 degrees it
		// falls 5.5 and drifts -4.5; at 90 degrees it falls 10 and drifts 0, with a tolerance of
		// 0.05.
		OneSecond(1, 0);
		Game.Run("hold left 0.45");
		OneSecond(5.5f, -4.5f);
		Game.Run("hold left 0.45");
		OneSecond(10, 0);
	}

	[Fact]
	public void TheDistanceLabelIsFlooredAndTheInstructionsHideAt5()
	{
		Game.Start();
		Game.Play();
		string status = Game.Run("wait 4.9");
		// At 1 per second, 4.9 s gives about 4.9, and the label floors that to 4.
		Assert.Contains("distance 4 |", status);
		Assert.Contains("instructions shown", status);
		status = Game.Run("wait 0.2");
		Assert.Contains("distance 5 |", status);
		Assert.Contains("instructions hidden", status);
	}

	[Fact]
	public void AnObstacleComesOnceTheDistanceIs30PastTheLastSpawn()
	{
		Game.Start();
		Game.Play();
		// After turning to 90 degrees the player falls 10 per second, so the distance passes 30 in
		// about 3 s. The check polls every 0.02 s to see that the obstacle comes on the first step
		// past 30.
		string status = Game.Run("hold left 0.9");
		while (Game.Distance.distance <= 30)
		{
			Assert.Contains("obstacles 0", status);
			status = Game.Run("wait 0.02");
		}
		Assert.Contains("obstacles 1", status);
		// lastDistance equals the distance at that step, so the spawn records the distance it was
		// made at.
		Assert.Equal(Game.Distance.distance, Game.Spawner.lastDistance);
	}

	[Fact]
	public void TheRecordLineComesOnceARun10BeforeTheBest()
	{
		Game.Start();
		// The first run stores a best of 15, so the line should come at 15 - 10 = 5. At 1 per
		// second that falls between 4.9 s and 5.1 s, and it comes only once.
		Game.RunTo(15);
		Game.Run("wait 1");
		Assert.Equal(0, Game.Count("record line"));
		Game.Play();
		Game.Run("wait 4.9");
		Assert.Equal(0, Game.Count("record line"));
		Game.Run("wait 0.2");
		Assert.Equal(1, Game.Count("record line"));
		Game.Run("wait 3");
		Assert.Equal(1, Game.Count("record line"));
	}

	[Fact]
	public void ObstaclesRiseAtTheFallSpeedGoAbove8AndPlayClearsThem()
	{
		Game.Start();
		Game.Play();
		// Hole 4 has its gap at x 0, so the player falls through it.
		Transform hole = Object.Instantiate(Game.Spawner.hole4);
		Game.Run("wait 1");
		// The hole rises 1 in one second. From -9 it is at about 7.9 after 16.9 s and still there,
		// and at about 8.1 after 17.1 s it is gone.
		Assert.Equal(-9, hole.position.y, 0.05);
		Assert.Contains("obstacles 1", Game.Run("wait 16.9"));
		Assert.Contains("obstacles 0", Game.Run("wait 0.2"));

		Object.Instantiate(Game.Spawner.hole4);
		Game.Run("click play");
		// Clicking play with an obstacle present removes it within one 0.02 s step.
		Assert.Contains("obstacles 0", Game.Run("wait 0.02"));
	}

	[Fact]
	public void TheWallsScrollAtTheFallSpeedAndTile12Apart()
	{
		Game.Start();
		WallMover walls = GameObject.Find("walls").GetComponent<WallMover>();
		Transform wall1 = walls.wall1.transform, wall2 = walls.wall2.transform;
		float y = wall1.position.y;
		Game.Run("wait 1");
		// In the menu the walls rise 3 per second.
		Assert.Equal(y + 3, wall1.position.y, 0.05);
		Game.Run("wait 4");
		Assert.True(wall1.position.y < 0);
		Assert.Equal(12, wall2.position.y - wall1.position.y, 0.01);
	}

	[Fact]
	public void MoverSmasherAndSpinnerRunTheirLoops()
	{
		// In the menu obstacles neither rise nor go, so only their own motion shows.
		Game.Start();
		Transform mover = Object.Instantiate(Game.Spawner.mover);
		Transform smasher = Object.Instantiate(Game.Spawner.smasher);
		Transform spinner = Object.Instantiate(Game.Spawner.spinner);
		// The starting values are read after the first 0.02 s step.
		Game.Run("wait 0.02");
		Vector3 start = mover.position;
		float angle = spinner.rotation.eulerAngles.z;

		Game.Run("wait 1.1");
		// At 1.12 s the mover is 4.45 from its start along x, the smasher's halves are closed at
		// -1.5 and 1.5, and one clunk has been printed.
		Assert.Equal(4.45, System.Math.Abs(mover.position.x - start.x), 0.05);
		Assert.Equal(-1.5, smasher.GetChild(0).position.x, 0.05);
		Assert.Equal(1.5, smasher.GetChild(1).position.x, 0.05);
		Assert.Equal(1, Game.Lines("sound: clunk"));

		Game.Run("wait 0.9");
		// Between 0.02 s and 2.02 s the spinner turns 180 degrees. Adding 360 and taking the
		// remainder keeps the difference positive across the wrap.
		Assert.Equal(180, (spinner.rotation.eulerAngles.z - angle + 360) % 360, 0.5);
		Game.Run("wait 0.1");
		// By 2.12 s the left half is open again at -3.5, with no second clunk.
		Assert.Equal(-3.5, smasher.GetChild(0).position.x, 0.05);
		Assert.Equal(1, Game.Lines("sound: clunk"));
		Game.Run("wait 0.9");
		Assert.Equal(start.x, mover.position.x, 0.01);
		Assert.Equal(start.y, mover.position.y, 0.01);
	}

	[Fact]
	public void ACrashEndsTheRunOnceAndBringsBackTheMenu()
	{
		Game.Start();
		Game.Run("type ANNA");
		Game.Play();
		Game.Run("wait 2.5");
		Transform hole = Game.Crash();
		// The second hole overlaps the first. A single explode sound shows that the crash is
		// handled only once.
		Game.Crash();
		string crashed = Game.Run("wait 0.02");
		Assert.Equal(1, Game.Lines("sound: explode"));
		Assert.False(Game.Player.GetChild(0).GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(Game.Player.GetChild(0).GetComponent<SpriteRenderer>().color, GameObject.Find("explosion").GetComponent<Renderer>().material.color);
		// Play's 1 s move into place, then 2.5 s at about 1 per second, gives a distance that is
		// stored as 2.
		Assert.Equal(2, PlayerPrefs.GetInt("playerScore"));
		Vector3 camera = new Vector3(0, 0, -10);
		Game.Run("wait 0.1");
		Assert.NotEqual(camera, Camera.main.transform.position);

		float y = hole.position.y;
		// Half a second later the status is unchanged and the hole has not moved, so the world
		// stays frozen after a crash while the camera shake settles back to (0, 0, -10).
		Assert.Equal(crashed, Game.Run("wait 0.5"));
		Assert.Equal(camera, Camera.main.transform.position);
		Assert.Equal(y, hole.position.y);

		// About 2.1 s after the crash the menu is back, keeping the run's distance and the new
		// best.
		Assert.StartsWith("menu | distance 2 | BEST DISTANCE: 2 |", Game.Run("wait 1.5"));
		Assert.Contains("player (0.00, -2.00)", Game.Run("wait 0.1"));
		Assert.Null(GameObject.Find("explosion"));
		Assert.Equal("ANNA", Game.UI.playerName.text);
		// A best is stored now, so the next play keeps the instructions hidden.
		Assert.Contains("instructions hidden", Game.Run("click play"));
	}

	[Fact]
	public void TheBestOnlyRisesAndTheControlsAreSeenOnceABestIsStored()
	{
		Game.Start();
		Game.Play();
		Game.Crash();
		Assert.Contains("| BEST DISTANCE: 0 |", Game.Run("wait 2.1"));
		// The instructions still show after a best of 0 has been stored.
		Assert.Contains("instructions shown", Game.Run("click play"));
		// The 4 s include the 1 s move into place, leaving about 3 s of falling at 1 per second,
		// which gives a best of 3.
		Game.Run("wait 4");
		Game.Crash();
		Assert.Contains("| BEST DISTANCE: 3 |", Game.Run("wait 2.1"));
		Game.Play();
		Game.Crash();
		// The later run crashes at 0, so the best stays at 3 both on screen and in the stored
		// value.
		Assert.Contains("| BEST DISTANCE: 3 |", Game.Run("wait 2.1"));
		Assert.Equal(3, PlayerPrefs.GetInt("playerScore"));
	}

	[Fact]
	public void PauseFreezesTheRunAndLosingFocusPausesOnlyARun()
	{
		Game.Start();
		// Losing focus in the menu does not pause it.
		Assert.StartsWith("menu |", Game.Run("focus off"));
		Game.Play();
		Transform hole = Object.Instantiate(Game.Spawner.hole4);
		string paused = Game.Run("click pause");
		Assert.StartsWith("game+pause |", paused);
		float y = hole.position.y;
		// While paused, holding left changes nothing in the status, and the hole does not move.
		Assert.Equal(paused, Game.Run("hold left 1"));
		Assert.Equal(y, hole.position.y);
		Assert.StartsWith("game |", Game.Run("click pause"));
		Game.Run("wait 1");
		Assert.True(hole.position.y > y);

		Assert.StartsWith("game+pause |", Game.Run("focus off"));
		// Regaining focus does not resume the run; only clicking resume does.
		Assert.StartsWith("game+pause |", Game.Run("focus on"));
		Assert.StartsWith("game |", Game.Run("click resume"));
	}
}

// Builds the game's two scenes in code, as Unity would load them: each object that the scripts
// find by name or hold in an inspector field. Blank placeholders stand for art and sound.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every object is registered in Engine.objects by its constructor, and no script runs here: Awake
/// and Start come on the next frame.
/// </summary>
public static class Scenes
{
	public static void BuildLoading()
	{
		Make("loading").AddComponent<LoadingScene>();
	}

	/// <summary>Made in the order that lets each Start find what it looks for.</summary>
	public static void BuildMain()
	{
		// The MainCamera tag is what Camera.main searches for.
		GameObject camera = Make("Main Camera", null, 0, 0);
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraScale>();

		// All four panels start active; the scripts choose which to hide.
		GameObject menu = Make("menu"), game = Make("game"), pause = Make("pause"), instructions = Make("instructions");
		pause.AddComponent<Image>();
		Text counter = Add<Text>("distance", game);
		// This one Text is shared by DistanceManager, UIMgr.distLabel and ColorMgr.counterText.
		Make("DistanceManager").AddComponent<DistanceManager>().distLabel = counter;

		GameObject manager = Make("UIManager");
		UIMgr ui = manager.AddComponent<UIMgr>();
		// ColorMgr sits on the UIManager object because the "refresh" command reaches it through
		// ui.GetComponent.
		ColorMgr colors = manager.AddComponent<ColorMgr>();
		ui.mainMenu = menu;
		ui.gameUI = game;
		ui.pausePanel = pause;
		ui.instructions = instructions;
		ui.distLabel = colors.counterText = counter;
		ui.localScore = colors.localScoreLabel = Add<Text>("best", menu);
		ui.playerName = Add<InputField>("name", menu);
		ui.signInButton = Make("login", menu);
		ui.signInButtonText = Add<Text>("login label", ui.signInButton);
		ui.leaderBoardsButton = Make("leaderboard", menu);
		ui.achievementsButton = Make("achievements", menu);

		colors.playerColor = new Color(0.2f, 0.6f, 1);
		colors.primaryLabelColor = new Color(1, 0.8f, 0.2f);
		colors.secondaryLabelColor = new Color(0.6f, 0.6f, 0.6f);
		colors.pauseButtonText = Add<Text>("pause label", game);
		colors.globalPlayers = Add<Text>("names", menu);
		colors.globalScores = Add<Text>("scores", menu);
		colors.globalScoreLabel = Add<Text>("global label", menu);
		colors.musicLabel = Add<Text>("music label", menu);
		colors.muteLabel = Add<Text>("mute label", menu);
		colors.plankText = Add<Text>("plank text", instructions);
		colors.fallingText = Add<Text>("falling text", instructions);
		colors.rotateText = Add<Text>("rotate text", instructions);
		colors.arrowLeft = Add<Image>("arrow left", instructions);
		colors.arrowRight = Add<Image>("arrow right", instructions);
		colors.playButton = Add<Image>("play", menu).gameObject;
		colors.resumeButton = Add<Image>("resume", pause).gameObject;

		GameObject player = ui.player = Make("Player", null, 0, -2);
		PlayerControl control = player.AddComponent<PlayerControl>();
		// The Rigidbody2D makes the player the body that Engine.Triggers tests against every other
		// box; no obstacle box gets one.
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<AudioSource>();
		player.AddComponent<Collider2D>().size = new Vector2(0.6f, 0.6f);
		colors.playerObject = Add<SpriteRenderer>("sprite", player).gameObject;
		control.particleMaterial = colors.particleMaterial = new Material { name = "particles" };
		control.explode = new AudioClip { name = "explode" };
		control.explosion = Make("explosion");
		control.explosion.AddComponent<Renderer>();
		control.explosion.AddComponent<ExplosionManager>();
		// Taking the explosion out of the scene keeps it from running until it is instantiated.
		Engine.Prefab(control.explosion);

		SpawnScript spawner = Make("Spawner").AddComponent<SpawnScript>();
		for (int i = 1; i <= 7; i++)
		{
			// Hole i has its 2-wide gap at x i - 4, between two bars reaching the walls at -5 and 5.
			float gap = i - 4;
			GameObject hole = Obstacle("hole" + i);
			// For i = 1, gap is -3: this bar is centred at -4.5 and 1 wide, spanning -5 to -4, and
			// the next is centred at 1.5 and 7 wide, spanning -2 to 5, which leaves the gap from
			// -4 to -2.
			Box(hole, (gap - 6) / 2, 0, gap + 4, 0.5f);
			Box(hole, (gap + 6) / 2, 0, 4 - gap, 0.5f);
			// The field is looked up by name, hole1 to hole7; a name with no public field gives
			// null and SetValue throws.
			typeof(SpawnScript).GetField("hole" + i).SetValue(spawner, Prefab(hole));
		}
		GameObject smasher = Obstacle("smasher");
		AudioClip clunk = new AudioClip { name = "clunk" };
		for (int side = 0; side < 2; side++)
		{
			// Jaws 3 wide at -3.5 and 3.5 span -5 to -2 and 2 to 5, leaving 4 free in the middle;
			// side 0 is the left one.
			GameObject jaw = Box(smasher, side == 0 ? -3.5f : 3.5f, 0, 3, 1);
			SmasherScript script = jaw.AddComponent<SmasherScript>();
			script.side = side;
			script.clunk = clunk;
			jaw.AddComponent<AudioSource>();
		}
		spawner.smasher = Prefab(smasher);
		GameObject spinner = Obstacle("spinner");
		spinner.AddComponent<SpinnerScript>();
		Box(spinner, 0, 0, 6, 0.5f);
		spawner.spinner = Prefab(spinner);
		GameObject stairs = Obstacle("stairs");
		// Steps at x -3, 0 and 3, each 3 wide, meet end to end from -4.5 to 4.5, rising 1.5 per
		// step.
		for (int step = -1; step <= 1; step++) Box(stairs, step * 3, step * 1.5f, 3, 0.5f);
		spawner.stairs = Prefab(stairs);
		GameObject mover = Obstacle("mover");
		mover.AddComponent<MoverScript>();
		Box(mover, -2.2f, 0, 1.5f, 1.5f);
		spawner.mover = Prefab(mover);
		GameObject recordLine = Obstacle("record line");
		// The record line has no boxes, and its tag goes back to Untagged so it is not a Death
		// object, though its ObstacleManager still counts it among the obstacles in Status.
		recordLine.tag = "Untagged";
		spawner.recordLine = Prefab(recordLine);

		WallMover walls = Make("walls").AddComponent<WallMover>();
		walls.wall1 = Make("wall", null, 0, 0);
		// The two walls start 12 apart vertically and carry no components.
		walls.wall2 = Make("wall", null, 0, -12);
	}

	/// <summary>
	/// The parent is set before the position, so the position is taken as world and stored relative
	/// to the parent.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.transform.position = new Vector3(x, y);
		return o;
	}

	static T Add<T>(string name, GameObject parent) where T : Component, new() => Make(name, parent).AddComponent<T>();

	/// <summary>An obstacle starts below the view, at y -10, and rises.</summary>
	static GameObject Obstacle(string name)
	{
		GameObject root = Make(name, null, 0, -10);
		root.tag = "Death";
		root.AddComponent<ObstacleManager>();
		return root;
	}

	static GameObject Box(GameObject obstacle, float x, float y, float width, float height)
	{
		// With the obstacle root at y -10, the world y of y - 10 leaves the box at local offset
		// (x, y).
		GameObject box = Make(obstacle.name + " box", obstacle, x, y - 10);
		box.tag = "Death";
		box.AddComponent<Collider2D>().size = new Vector2(width, height);
		return box;
	}

	/// <summary>
	/// The spawner's fields hold Transforms, so the template's transform is returned after taking
	/// it out of the scene.
	/// </summary>
	static Transform Prefab(GameObject obstacle) => Engine.Prefab(obstacle).transform;
}

// Does Unity's part for the game: builds the "loading" and "main" scenes (Scenes.cs), runs frames
// at 60 a second, and turns lines of standard input into input, printing what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Boot, Run and Status share the engine's static state, so Boot has to come first; until a frame
/// has built the main scene, Status answers "loading", and the "type" and "click" commands of Run
/// throw.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Boot(args);
		// Each line of standard input is run as one command and its answer printed, until end of
		// input.
		string line;
		while ((line = Console.ReadLine()) != null) Console.WriteLine(Run(line));
	}

	/// <summary>Starts as a new process does: --platform Android|IPhonePlayer|Editor, --screen WIDTHxHEIGHT.</summary>
	public static void Boot(params string[] args)
	{
		// Both resets clear static state, so a second Boot in the same process starts with no
		// objects, stored values or platform left from the first.
		Engine.Reset();
		PlayGamesPlatform.Reset();
		int at = Array.IndexOf(args, "--platform");
		// Without the flag the platform is Android; a name that is not a RuntimePlatform member
		// makes Enum.Parse throw, and a flag given as the last argument throws for lack of a
		// value.
		Application.platform = at < 0 ? RuntimePlatform.Android : (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[at + 1]);
		Application.isEditor = Application.platform == RuntimePlatform.Editor;
		at = Array.IndexOf(args, "--screen");
		// "720x1280" splits into width 720 and height 1280; without the flag the size is
		// 1080x1920.
		string[] size = (at < 0 ? "1080x1920" : args[at + 1]).Split('x');
		Screen.width = int.Parse(size[0]);
		Screen.height = int.Parse(size[1]);
		Engine.scenes["loading"] = Scenes.BuildLoading;
		Engine.scenes["main"] = Scenes.BuildMain;
		// LoadScene only records the name, and the frame builds the scene at its end, so
		// LoadingScene gets Awake and Start only on the first frame of a later command.
		SceneManager.LoadScene("loading");
		Engine.Frame();
	}

	static void Frames(string seconds)
	{
		// Seconds become frames at 60 a second: "0.5" gives 30 frames and "0.01" rounds 0.6 up to
		// 1; zero or a negative count runs none.
		for (int i = (int)Math.Round(Number(seconds) * 60); i > 0; i--) Engine.Frame();
	}

	/// <summary>
	/// The invariant culture makes "1.5" parse the same whatever the machine's locale.
	/// </summary>
	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>Runs one command and answers with what the screen then shows.</summary>
	public static string Run(string command)
	{
		string[] words = command.Split(' ');
		// Rest is everything after the first space, inner spaces kept, so "type Ann Lee" gives
		// "Ann Lee"; a one-word command gives "".
		string rest = words.Length > 1 ? command.Substring(words[0].Length + 1) : "";
		UIMgr ui = GameObject.Find("UIManager")?.GetComponent<UIMgr>();
		switch (words[0])
		{
			case "wait":
				Frames(rest);
				break;
			case "hold":
				// Any word other than "left" holds the right arrow.
				KeyCode key = words[1] == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow;
				Input.keys.Add(key);
				Frames(words[2]);
				Input.keys.Remove(key);
				break;
			case "touch":
				Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]));
				Input.touching = true;
				Frames(words[3]);
				Input.touching = false;
				break;
			case "type":
				ui.playerName.text = rest;
				break;
			case "click":
				// An unknown button answers with its own message and no status line.
				if (rest == "play") ui.startGame();
				else if (rest == "pause") ui.pause();
				else if (rest == "resume") ui.resume();
				else if (rest == "login") ui.signIn();
				else if (rest == "leaderboard") ui.ShowLeaderboardUI();
				else if (rest == "achievements") ui.ShowAchievementsUI();
				else if (rest == "refresh") ui.GetComponent<ColorMgr>().retrieve();
				else return "no button " + rest;
				break;
			case "focus":
				// The copy lets a handler create objects without changing the list being walked;
				// "on" sends true and anything else false, and inactive objects get the call too.
				foreach (GameObject o in Engine.objects.ToArray()) o.SendMessage("OnApplicationFocus", rest == "on");
				break;
			default:
				return "unknown command: " + command;
		}
		return Status();
	}

	/// <summary>Which panels are up, the labels, the buttons, the player, the obstacles and the camera.</summary>
	public static string Status()
	{
		UIMgr ui = GameObject.Find("UIManager")?.GetComponent<UIMgr>();
		if (ui == null) return "loading";
		// Active panels in the fixed order menu, game, pause, so a paused game shows "game+pause".
		string up = string.Join("+", new[] { ui.mainMenu, ui.gameUI, ui.pausePanel }.Where(p => p.activeSelf).Select(p => p.name));
		Transform player = ui.player.transform;
		Rect view = Camera.main.rect;
		// Invariant formatting keeps dots as decimal marks; the angle is rounded before the
		// modulo, so 359.96 becomes 360.0 and then 0.0.
		return FormattableString.Invariant(
			$"{up} | distance {ui.distLabel.text} | {ui.localScore.text} | {ui.signInButtonText.text} | leaderboard {Shown(ui.leaderBoardsButton)} | achievements {Shown(ui.achievementsButton)} | instructions {Shown(ui.instructions)} | player ({player.position.x:0.00}, {player.position.y:0.00}) {Math.Round(player.rotation.eulerAngles.z, 1) % 360:0.0} | obstacles {Engine.objects.Count(o => o.GetComponent<ObstacleManager>() != null)} | camera ({view.x:0.000}, {view.y:0.000}, {view.width:0.000}, {view.height:0.000})");
	}

	/// <summary>
	/// Only the object's own flag counts, so a child of a hidden panel can still read "shown".
	/// </summary>
	static string Shown(GameObject o) => o.activeSelf ? "shown" : "hidden";
}

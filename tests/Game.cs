using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-ins keep global state, so the tests run one after another, each from a fresh start.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's game afresh, runs its commands and reads what it printed.</summary>
static class Game
{
	static StringWriter printed;

	public static void Boot(params string[] args)
	{
		Console.SetOut(printed = new StringWriter());
		Program.Boot(args);
	}

	/// <summary>Boots with the arguments and runs past the loading second into the menu.</summary>
	public static string Start(params string[] args)
	{
		Boot(args);
		return Program.Run("wait 1.1");
	}

	public static string Run(string command) => Program.Run(command);

	public static string Status() => Program.Status();

	public static string Printed => printed.ToString();

	public static int Lines(string text) => Printed.Split('\n').Count(line => line.Contains(text));

	public static UIMgr UI => GameObject.Find("UIManager").GetComponent<UIMgr>();

	public static Transform Player => GameObject.Find("Player").transform;

	/// <summary>The player's angle in (-180, 180].</summary>
	public static float Angle => (Player.rotation.eulerAngles.z + 180) % 360 - 180;

	public static DistanceManager Distance => GameObject.Find("DistanceManager").GetComponent<DistanceManager>();

	public static SpawnScript Spawner => GameObject.Find("Spawner").GetComponent<SpawnScript>();

	public static int Count(string name) => Engine.objects.Count(o => o.name == name);

	/// <summary>Clicks play and waits out the move into place, so the run has started.</summary>
	public static void Play()
	{
		Run("click play");
		Run("wait 1");
	}

	/// <summary>Plays a run that crashes at the distance, and waits for the menu.</summary>
	public static void RunTo(int distance)
	{
		Play();
		Distance.distance = distance;
		Crash();
		Run("wait 2.1");
	}

	/// <summary>Puts hole 1, whose right bar covers x 0, on the player: the next fixed step is a crash.</summary>
	public static Transform Crash() => UnityEngine.Object.Instantiate(Spawner.hole1, Player.position, Player.rotation);
}

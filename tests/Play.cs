using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new player's run of the example: level 0, typed commands, and what was printed.</summary>
public abstract class Play : IDisposable
{
	protected readonly StringWriter printed = new StringWriter();
	readonly StringWriter errors = new StringWriter();

	protected Play()
	{
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(7);
		UICamera.lastHit = default;
		Console.SetOut(printed);
		Console.SetError(errors);
		Host.Start();
	}

	/// <summary>No script threw: every reference and child index it read was there.</summary>
	public void Dispose() => Assert.Equal("", errors.ToString());

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Host.Run(command);
	}

	/// <summary>Runs frames until the condition holds, for at most that many seconds.</summary>
	protected static bool Until(Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds * 30 && !condition(); i++)
			Host.Run("wait 0.034");
		return condition();
	}

	/// <summary>From the splash to the home screen, through the help shown on the first start.</summary>
	protected static void Home() => Run("tap Level2Load", "wait 2.5", "click hand", "wait 3.5", "click hand", "wait 6");

	protected static PlayerController Game()
	{
		Home();
		Run("tap PlayTap", "wait 0.1");
		return Find<PlayerController>("player");
	}

	protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

	protected static float Angle(Transform t) => (t.localEulerAngles.z % 360 + 360) % 360;

	/// <summary>Turns the player with the arrow keys to the nearer of the angles given.</summary>
	protected static void TurnTo(params float[] angles)
	{
		Transform player = GameObject.Find("player").transform;
		float turn = angles.Select(a => ((a - Angle(player)) % 360 + 540) % 360 - 180).OrderBy(Math.Abs).First();
		for (int i = 0; i < Math.Abs(Math.Round(turn / 30)); i++)
			Run(turn > 0 ? "left" : "right", "wait 0.1");
		Run("wait 0.3");
	}

	/// <summary>The first active group of the main obstacle pool.</summary>
	protected static Parent_Obstacle NextGroup(string tag = "Untagged") =>
		UnityEngine.Object.FindObjectsOfType<Parent_Obstacle>().FirstOrDefault(g => g.tag == tag && g.transform.parent.name == "ObstaclePool");
}

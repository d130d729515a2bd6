using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new player's run of the example: level 0, typed commands, and what was printed.</summary>
public abstract class Play
{
	protected readonly StringWriter printed = new StringWriter();

	protected Play()
	{
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(7);
		Console.SetOut(printed);
		Host.Start();
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Host.Run(command);
	}

	/// <summary>From the splash to the home screen, through the help shown on the first start.</summary>
	protected static void Home() => Run("tap Level2Load", "wait 2.5", "click hand", "wait 3.5", "click hand", "wait 6");

	protected static void Game()
	{
		Home();
		Run("tap PlayTap", "wait 0.1");
	}

	protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
}

// The engine's part that a player touches: it starts the build list at level 0 and turns each typed
// command into input for the next frame, or into a text view of the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Printed when the program starts and again for any unknown command; each word in capitals is
	/// an argument that Run reads from word[1] or word[2].
	/// </summary>
	public const string Commands = "wait S | left | right | touch X Y | tap METHOD | click NAME | scroll V | show | quit";

	public static void Start()
	{
		// The build list has to be in place before Reset(0) builds level 0 from it, and the single
		// Frame then advances once before the first command is read.
		Engine.levels = Scenes.levels;
		Engine.Reset(0);
		Engine.Frame();
	}

	/// <summary>
	/// Invariant culture, so "0.5" reads the same on any machine; text that is not a number throws
	/// FormatException, and a missing argument fails earlier on the word index.
	/// </summary>
	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>Carries out one command; all but wait, show and quit are followed by one frame.</summary>
	public static void Run(string line)
	{
		// Runs of spaces are dropped, so a blank line gives no words, FirstOrDefault gives null
		// and the case below returns with no frame.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (word.FirstOrDefault())
		{
			case null:
				return;
			case "wait":
				// Thirty frames to the second, rounded: wait 2 runs 60 frames, while wait 0.01
				// gives 0.3, rounds to 0 and runs none.
				for (int i = 0; i < Math.Round(Number(word[1]) * 30); i++)
					Engine.Frame();
				return;
			case "left":
				Input.PressKey(KeyCode.LeftArrow);
				break;
			case "right":
				Input.PressKey(KeyCode.RightArrow);
				break;
			case "touch":
				Input.BeginTouch(new Vector2(Number(word[1]), Number(word[2])));
				break;
			case "tap":
				bool received = false;
				// The |= keeps going after a hit, so every active object that has the method gets
				// the call, not only the first.
				foreach (GameObject o in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject))
					received |= o.SendMessage(word[1]);
				if (!received)
					Console.WriteLine("nothing on the screen answers " + word[1]);
				break;
			case "click":
				// The collider of the named active object, or null when no active object has that
				// name or it has no collider.
				UICamera.lastHit = new RaycastHit { collider = GameObject.Find(word[1])?.GetComponent<Collider>() };
				Input.ReleaseMouseButton();
				break;
			case "scroll":
				foreach (UIScrollBar bar in UnityEngine.Object.FindObjectsOfType<UIScrollBar>())
					bar.value = Number(word[1]);
				break;
			case "show":
				Console.Write(Show());
				return;
			case "quit":
				Engine.quit = true;
				return;
			default:
				Console.WriteLine("commands: " + Commands);
				return;
		}
		Engine.Frame();
	}

	/// <summary>
	/// Brings any z angle into 0 to 360 before rounding to whole degrees: -90 gives (-90 + 360) %
	/// 360 = 270, and 359.6 prints as 360.
	/// </summary>
	static string Angle(Transform t) => ((t.localEulerAngles.z % 360 + 360) % 360).ToString("0", CultureInfo.InvariantCulture);

	/// <summary>The screen in text: level, labels, sprites, disabled buttons, the player and the obstacles.</summary>
	public static string Show()
	{
		var screen = new System.Text.StringBuilder("level " + Application.loadedLevel + "\n");
		// Each list below holds only components on active objects, in the order FindObjectsOfType
		// gives them.
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.text != ""))
			screen.Append("label: " + label.text + "\n");
		foreach (UISprite sprite in UnityEngine.Object.FindObjectsOfType<UISprite>())
			screen.Append("sprite: " + sprite.spriteName + "\n");
		foreach (UI2DSprite page in UnityEngine.Object.FindObjectsOfType<UI2DSprite>())
			screen.Append("page: " + page.name + "\n");
		foreach (UIButton button in UnityEngine.Object.FindObjectsOfType<UIButton>().Where(b => b.state == UIButtonColor.State.Disabled))
			screen.Append("disabled: " + button.name + "\n");
		GameObject player = GameObject.Find("player");
		if (player != null)
		{
			// Child 3 is the first trail that Scenes.Player makes, and its material 1 is the skin.
			TrailRenderer trail = player.transform.GetChild(3).GetComponent<TrailRenderer>();
			screen.Append("player: angle " + Angle(player.transform) + ", skin " + trail.materials[1].name + ", trails " + (trail.enabled ? "on" : "off") + "\n");
		}
		// Camera.main is null when no active camera is tagged MainCamera, as in level 0, and then
		// no sky line is written.
		Skybox sky = Camera.main?.GetComponent<Skybox>();
		if (sky?.material != null)
			screen.Append("sky: " + sky.material.name + "\n");
		// Pool groups come first, then the solid obstacles; only the obstacle_stone tag makes a
		// line read stone.
		foreach (Transform obstacle in UnityEngine.Object.FindObjectsOfType<Parent_Obstacle>().Select(o => o.transform)
			.Concat(UnityEngine.Object.FindObjectsOfType<ObstacleScript>().Select(o => o.transform)))
			screen.Append((obstacle.tag == "obstacle_stone" ? "stone" : "obstacle") + ": z " + obstacle.position.z.ToString("0.0", CultureInfo.InvariantCulture) + ", angle " + Angle(obstacle) + "\n");
		return screen.ToString();
	}
}

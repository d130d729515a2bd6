// Stand-in for the Unity engine's static services (UnityEngine): time, input, randomness, saved
// preferences, the application, the log, render settings and the social platform. Input has
// setters for the host; PlayerPrefs lives in memory; what a player would see outside the game
// (an opened address, the end of the program) is printed as a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { LeftArrow, RightArrow }

	public enum TouchPhase { Began }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>One frame's input, set by the host before the frame and cleared after it.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly List<Touch> touches = new List<Touch>();
		static bool mouseUp;

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetMouseButtonUp(int button) => mouseUp;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];

		public static void PressKey(KeyCode key) => keysDown.Add(key);
		public static void ReleaseMouseButton() => mouseUp = true;
		public static void BeginTouch(Vector2 position) => touches.Add(new Touch { phase = TouchPhase.Began, position = position });

		internal static void Clear()
		{
			keysDown.Clear();
			touches.Clear();
			mouseUp = false;
		}
	}

	public static class Random
	{
		static System.Random source = new System.Random();

		public static void InitState(int seed) => source = new System.Random(seed);
		public static int Range(int min, int max) => source.Next(min, max);
		public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
		public static float value => (float)source.NextDouble();
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public static class Application
	{
		public static int targetFrameRate, loadedLevel;

		/// <summary>The level is loaded at the start of the next frame.</summary>
		public static void LoadLevel(int index)
		{
			if (index >= 0 && index < Engine.levels.Length)
				Engine.pendingLevel = index;
			else
				Console.Error.WriteLine("[error] level " + index + " is not in the build list");
		}

		public static void Quit()
		{
			Engine.quit = true;
			Console.WriteLine("[app] quit");
		}

		public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
	}

	/// <summary>The developer's log: written to the trace listeners, not to the player's screen.</summary>
	public static class Debug
	{
		public static void Log(object message) => System.Diagnostics.Trace.WriteLine(message);
	}

	public static class Physics
	{
		public static Vector3 gravity;
	}

	public static class RenderSettings
	{
		public static Color ambientLight, fogColor;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class LocalUser
	{
		readonly SocialPlatform platform;
		public bool authenticated { get; private set; }

		internal LocalUser(SocialPlatform platform)
		{
			this.platform = platform;
		}

		public void Authenticate(Action<bool> callback)
		{
			authenticated = platform.SignIn();
			callback(authenticated);
		}
	}

	/// <summary>The social platform in force before a real one is activated: nobody can sign in to it.</summary>
	public class SocialPlatform
	{
		public LocalUser localUser { get; }

		public SocialPlatform()
		{
			localUser = new LocalUser(this);
		}

		protected internal virtual bool SignIn() => false;

		public virtual void ReportScore(long score, string board, Action<bool> callback) => callback(false);

		public virtual void ShowAchievementsUI() { }
	}

	public static class Social
	{
		public static SocialPlatform Active { get; set; } = new SocialPlatform();
		public static LocalUser localUser => Active.localUser;

		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);

		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
	}
}

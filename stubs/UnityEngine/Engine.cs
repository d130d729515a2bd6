// Stand-in for the Unity engine's player loop (UnityEngine): level loading, the scripts' lifecycle
// through reflection, coroutines, Invoke and the trigger check. Engine is this stand-in's own class
// for the host: it fills `levels` with one builder a level and calls Frame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The build list: one builder a level, which creates that level's objects.</summary>
		public static Action[] levels = new Action[0];
		public static bool quit;
		internal static int pendingLevel = -1;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool building;
		static int frame;
		static double clock;

		/// <summary>Forgets everything and asks for a level, as a new start of the program.</summary>
		public static void Reset(int level)
		{
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			touching.Clear();
			clock = 0;
			Time.time = 0;
			Time.timeScale = 1;
			quit = false;
			Social.Active = new SocialPlatform();
			Application.LoadLevel(level);
		}

		public static void Frame()
		{
			frame++;
			if (pendingLevel >= 0)
				Load();
			Time.deltaTime = Time.timeScale / 30f;
			clock += Time.deltaTime;
			Time.time = (float)clock;
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour script in scripts)
				if (Live(script) && !script.started)
				{
					script.started = true;
					Call(script, "Start");
				}
			foreach (MonoBehaviour script in scripts)
				if (Live(script))
					Call(script, "Update");
			foreach (Coroutine c in coroutines.ToList())
				if (coroutines.Contains(c) && c.frame < frame && !(c.wait is Coroutine) && clock + 1e-4 >= c.resumeAt)
					Step(c);
			foreach (var invoke in invokes.Where(i => clock + 1e-4 >= i.time).ToList())
			{
				invokes.Remove(invoke);
				Call(invoke.owner, invoke.method);
			}
			CheckTriggers();
			foreach (MonoBehaviour script in Scripts())
				if (Live(script))
					Call(script, "OnGUI");
			Input.Clear();
		}

		static void Load()
		{
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject o in objects.Where(o => !o.Root.kept))
				o.inScene = false;
			objects.RemoveAll(o => !o.inScene);
			coroutines.RemoveAll(c => !c.owner.gameObject.inScene);
			invokes.RemoveAll(i => !i.owner.gameObject.inScene);
			touching.Clear();
			Application.loadedLevel = level;
			int first = objects.Count;
			building = true;
			levels[level]();
			building = false;
			foreach (GameObject o in objects.Skip(first).ToList())
				if (o.activeInHierarchy)
					foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToList())
						Wake(script);
		}

		static List<MonoBehaviour> Scripts() => Object.FindObjectsOfType<MonoBehaviour>().ToList();

		static bool Live(Behaviour b) => b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;

		/// <summary>Awake once, then OnEnable while the script is enabled on an active object; nothing while a level is built.</summary>
		internal static void Wake(MonoBehaviour script)
		{
			if (building)
				return;
			if (!script.awoken)
			{
				script.awoken = true;
				Call(script, "Awake");
			}
			if (Live(script))
				Call(script, "OnEnable");
		}

		/// <summary>Takes a tree out of the scene to serve as a prefab: it never runs; Instantiate makes running copies.</summary>
		public static GameObject Prefab(GameObject o)
		{
			foreach (GameObject each in o.Subtree())
			{
				each.inScene = false;
				objects.Remove(each);
			}
			return o;
		}

		internal static void Add(GameObject o)
		{
			o.inScene = true;
			objects.Add(o);
		}

		internal static void Join(GameObject copy)
		{
			foreach (GameObject o in copy.Subtree())
				Add(o);
			if (copy.activeInHierarchy)
				Activate(copy);
		}

		internal static void Activate(GameObject o)
		{
			foreach (GameObject each in o.Subtree().ToList())
				if (each.activeInHierarchy)
					foreach (MonoBehaviour script in each.components.OfType<MonoBehaviour>().ToList())
						Wake(script);
		}

		internal static void Deactivate()
		{
			StopCoroutines(c => !c.owner.gameObject.activeInHierarchy);
		}

		/// <summary>Calls a script's method by name, as the engine does, with the arguments given; false when it has none.</summary>
		internal static bool Call(MonoBehaviour script, string name, params object[] args)
		{
			var key = (script.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			try
			{
				method.Invoke(script, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine("[error] " + script.GetType().Name + "." + name + ": " + e.InnerException);
			}
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, IEnumerator body)
		{
			var c = new Coroutine { owner = owner, name = name, body = body };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		/// <summary>Runs a coroutine up to its next yield and notes what it waits for.</summary>
		static void Step(Coroutine c)
		{
			while (true)
			{
				bool more;
				try
				{
					more = c.body.MoveNext();
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("[error] " + c.owner.GetType().Name + " coroutine: " + e);
					more = false;
				}
				if (!more || c.stopped)
					break;
				c.wait = c.body.Current;
				if (c.wait is Coroutine inner && inner.done)
					continue;
				c.frame = frame;
				c.resumeAt = clock + (c.wait is WaitForSeconds w ? w.seconds : 0);
				return;
			}
			c.done = true;
			coroutines.Remove(c);
			foreach (Coroutine waiting in coroutines.Where(o => o.wait == c).ToList())
				Step(waiting);
		}

		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines.Where(c => which(c)))
				c.stopped = true;
			coroutines.RemoveAll(which);
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			invokes.Add((owner, method, clock + time));
		}

		/// <summary>
		/// Compares the world-space boxes of every pair of enabled colliders with a trigger among them;
		/// a new overlap sends OnTriggerEnter, an ended one OnTriggerExit, to both sides.
		/// </summary>
		static void CheckTriggers()
		{
			List<BoxCollider> colliders = Object.FindObjectsOfType<BoxCollider>().Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider, Collider)>();
			var boxes = colliders.Select(c => (c.transform.position, c.size)).ToList();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if ((colliders[i].isTrigger || colliders[j].isTrigger) && Overlap(boxes[i], boxes[j]))
						now.Add((colliders[i], colliders[j]));
			foreach (var pair in now.Where(p => !touching.Contains(p)))
				Touch(pair, "OnTriggerEnter");
			foreach (var pair in touching.Where(p => !now.Contains(p)))
				Touch(pair, "OnTriggerExit");
			touching = now;
		}

		static bool Overlap((Vector3 at, Vector3 size) a, (Vector3 at, Vector3 size) b)
		{
			return Math.Abs(a.at.x - b.at.x) * 2 < a.size.x + b.size.x
				&& Math.Abs(a.at.y - b.at.y) * 2 < a.size.y + b.size.y
				&& Math.Abs(a.at.z - b.at.z) * 2 < a.size.z + b.size.z;
		}

		static void Touch((Collider a, Collider b) pair, string message)
		{
			Send(pair.a, message, pair.b);
			Send(pair.b, message, pair.a);
		}

		/// <summary>Sends to the scripts on the collider's object and on the nearest parent with a Rigidbody.</summary>
		static void Send(Collider self, string message, Collider other)
		{
			if (!Live(self) || !Live(other))
				return;
			var targets = new List<GameObject> { self.gameObject };
			Transform holder = self.transform;
			while (holder != null && holder.GetComponent<Rigidbody>() == null)
				holder = holder.parent;
			if (holder != null && holder != self.transform)
				targets.Add(holder.gameObject);
			foreach (GameObject target in targets)
				foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
					if (target.activeInHierarchy)
						Call(script, message, other);
		}
	}

	/// <summary>A running coroutine; yielding one waits until it ends.</summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator body;
		internal object wait;
		internal double resumeAt;
		internal int frame;
		internal bool done, stopped;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}

// Stand-in for the Unity engine (UnityEngine): its object model of game objects, components,
// transforms and scripts, with only the members that the game's scripts, the example and the tests
// call. The player loop that drives them is in Engine.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>Copies a GameObject tree with its components; references inside the tree point at the copies.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here: a component passed in fails the cast, where
			// Unity copies its object and returns the copied component.
			var map = new Dictionary<object, object>();
			GameObject copy = ((GameObject)original).Copy(null, map);
			foreach (Component component in map.Values.OfType<Component>())
				component.Remap(map);
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			Engine.Join(copy);
			return copy;
		}

		/// <summary>The components of type T on the scene's active objects, in creation order.</summary>
		public static T[] FindObjectsOfType<T>()
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		/// <summary>
		/// Unity also accepts a component and keeps its object; here anything but a GameObject
		/// fails the cast.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, inScene;

		public GameObject(string name) : this(name, true) { }

		GameObject(string name, bool join)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			if (join)
				Engine.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!inScene || was == activeInHierarchy)
				return;
			if (value)
				Engine.Activate(this);
			else
				Engine.Deactivate();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Attach(new T());
		}

		Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>Searches this object, then its active children depth first.</summary>
		public T GetComponentInChildren<T>()
		{
			return Subtree().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).FirstOrDefault();
		}

		internal IEnumerable<GameObject> Subtree()
		{
			yield return this;
			foreach (Transform child in transform.children)
				foreach (GameObject o in child.gameObject.Subtree())
					yield return o;
		}

		/// <summary>
		/// Matches the whole name only; Unity also reads a name containing slashes as a path down
		/// the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>Calls the named method on every script of this object that has one; true when one did.</summary>
		public bool SendMessage(string methodName)
		{
			// Unity's SendMessage returns nothing and logs an error when no script has the method;
			// this stub returns whether any did and logs nothing.
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				received |= Engine.Call(script, methodName);
			return received;
		}

		internal GameObject Copy(Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(name, false) { tag = tag, activeSelf = activeSelf };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			copy.transform.SetParent(parent);
			foreach (Component component in components.Skip(1))
				map[component] = copy.Attach(component.Clone());
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

		internal virtual Component Clone() => (Component)MemberwiseClone();

		/// <summary>Points the script's own fields that refer into the copied tree at the copies.</summary>
		internal void Remap(Dictionary<object, object> map)
		{
			for (System.Type type = GetType(); type.Assembly != typeof(Component).Assembly; type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(this);
					if (value != null && map.TryGetValue(value, out object copy))
						field.SetValue(this, copy);
				}
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get => _enabled;
			set
			{
				bool was = _enabled;
				_enabled = value;
				if (value && !was && this is MonoBehaviour script && gameObject.inScene)
					Engine.Wake(script);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override Component Clone()
		{
			var copy = (MonoBehaviour)base.Clone();
			copy.awoken = copy.started = false;
			return copy;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return Engine.StartCoroutine(this, methodName, (IEnumerator)method.Invoke(this, null));
		}

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, null, routine);

		public void StopCoroutine(string methodName) => Engine.StopCoroutines(c => c.owner == this && c.name == methodName);

		public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition;
		/// <summary>Kept as set; the rotation is built from it in Unity's Z, X, Y order.</summary>
		public Vector3 localEulerAngles;

		public Quaternion localRotation
		{
			get => Quaternion.Euler(localEulerAngles);
			set => localEulerAngles = value.eulerAngles;
		}

		Quaternion rotation => _parent == null ? localRotation : _parent.rotation * localRotation;

		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
			set => localPosition = _parent == null ? value : _parent.rotation.Inverse() * (value - _parent.position);
		}

		/// <summary>Setting it keeps the world position.</summary>
		public Transform parent
		{
			get => _parent;
			set
			{
				Vector3 world = position;
				SetParent(value);
				position = world;
			}
		}

		internal void SetParent(Transform value)
		{
			_parent?.children.Remove(this);
			_parent = value;
			value?.children.Add(this);
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];
	}
}

// Stand-in for the Unity engine's built-in components (UnityEngine): rendering, physics, sound,
// animation and cameras, with no drawing, no motion and no sound. What a player would hear is
// printed as a line; the rest keeps its state for the scripts and the host to read.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color;

		public Material(string name, Color color)
		{
			this.name = name;
			this.color = color;
		}

		internal Material Instance() => new Material(name + " (Instance)", color);
	}

	public class Renderer : Behaviour
	{
		Material[] shared = new Material[0];
		bool own;

		/// <summary>The renderer's own instance of its first material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (!own && shared.Length > 0)
					shared[0] = shared[0].Instance();
				own = true;
				return shared.FirstOrDefault();
			}
			set
			{
				if (shared.Length == 0)
					shared = new Material[1];
				shared[0] = value;
				own = true;
			}
		}

		/// <summary>A copy of the material array; setting it replaces them all.</summary>
		public Material[] materials
		{
			get => (Material[])shared.Clone();
			set => shared = (Material[])value.Clone();
		}

		internal override Component Clone()
		{
			var copy = (Renderer)base.Clone();
			copy.own = false;
			copy.shared = (Material[])shared.Clone();
			return copy;
		}
	}

	public class TrailRenderer : Renderer { }

	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	/// <summary>An axis-aligned box of this size round the object's world position; rotation is ignored.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public enum ForceMode { Impulse }

	public class Rigidbody : Component
	{
		public bool isKinematic;

		public void AddForce(Vector3 force, ForceMode mode) { }
	}

	public class ParticleSystem : Component
	{
		public float startSpeed;
	}

	public class Animator : Behaviour
	{
		public string state;

		public void Play(string stateName) => state = stateName;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("[audio] play " + clip.name);
		}

		public void Pause()
		{
			isPlaying = false;
			Console.WriteLine("[audio] pause " + clip.name);
		}

		public void PlayOneShot(AudioClip sound) => Console.WriteLine("[audio] play " + sound.name);
	}

	public class AudioListener : Behaviour { }

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public class Camera : Behaviour
	{
		/// <summary>The screen in pixels, as a portrait phone's.</summary>
		public const float width = 720, height = 1280;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

		/// <summary>The screen's centre is x = 0 at the camera; a hundred pixels are one unit.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) =>
			transform.position + new Vector3((position.x - width / 2) / 100, (position.y - height / 2) / 100, position.z);
	}
}

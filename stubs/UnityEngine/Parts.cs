// Stand-in for the Unity 4 engine's other parts: Camera (a plain perspective), Animator,
// AudioSource, textures, Renderer, Material, Shader, particles, Halo and NavMeshAgent. They keep
// state; only the camera, particle lifetime and agent movement compute anything.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		float Focal { get { return Screen.height * 0.5f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint(position);
			float k = Focal / (Math.Abs(p.z) < 1e-6f ? 1e-6f : p.z);
			return new Vector3(Screen.width * 0.5f + p.x * k, Screen.height * 0.5f + p.y * k, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 d = new Vector3(position.x - Screen.width * 0.5f, position.y - Screen.height * 0.5f, Focal);
			return new Ray(transform.position, transform.TransformDirection(d));
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		private Dictionary<string, object> values;

		// What it holds, for the host's inspector.
		public Dictionary<string, object> Values { get { return values ?? (values = new Dictionary<string, object>()); } }
		internal override void OnCloned(Dictionary<Object, Object> map) { values = null; }

		public void SetFloat(string name, float value) { Values[name] = value; }
		public void SetBool(string name, bool value) { Values[name] = value; }
		// A trigger stays set; GetBool reads it.
		public void SetTrigger(string name) { Values[name] = true; }
		public float GetFloat(string name)
		{
			object v;
			return Values.TryGetValue(name, out v) && v is float ? (float)v : 0;
		}
		public bool GetBool(string name)
		{
			object v;
			return Values.TryGetValue(name, out v) && v is bool && (bool)v;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class Texture : Object { }

	// A blank placeholder with a name.
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Material : Object
	{
		// Its colours by name; the host's inspector reads them.
		public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture;
		public Shader shader;

		public Material() { colors["_Color"] = Color.white; }
		public Material(Material source)
		{
			colors = new Dictionary<string, Color>(source.colors);
			mainTexture = source.mainTexture;
			shader = source.shader;
			name = source.name;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string name)
		{
			Color c;
			return colors.TryGetValue(name, out c) ? c : new Color(0, 0, 0, 0);
		}
		public void SetColor(string name, Color color) { colors[name] = color; }
	}

	public class Renderer : Component
	{
		private Material own;
		// Each renderer has a material of its own, as the engine's material property gives.
		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
		internal override void OnCloned(Dictionary<Object, Object> map)
		{
			if (own != null)
				own = new Material(own);
		}
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1;
		// Seconds that it lives once made.
		public float duration = 1;
		private double born = Engine.now;
		internal override void OnCloned(Dictionary<Object, Object> map) { born = Engine.now; }
		public bool IsAlive() { return Engine.now < born + duration; }
	}

	public class ParticleEmitter : Component
	{
		public float maxSize = 1;
		public bool emit = true;
	}

	public class Halo : Behaviour { }

	// Moves its object straight toward the destination at speed while not stopped.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 destination;
		private bool going, stopped;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			going = true;
			return true;
		}
		public void Stop(bool stopUpdates) { stopped = true; }
		public void Resume() { stopped = false; }

		internal void Move(float dt)
		{
			if (enabled && going && !stopped)
				transform.position = Vector3.MoveTowards(transform.position, destination, speed * dt);
		}
	}
}

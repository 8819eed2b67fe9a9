// Stand-in for the Unity 4 engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with Unity's null rules, Find, tags, components and messages. Written from
// src/'s calls; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unity's object model is imitated over the shared Engine.objects list, with its null rules,
	/// Find, tags, components and messages, but tags are free strings and changes of activation or
	/// enabling fire fewer callbacks than Unity does.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		private string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static void DestroyObject(Object obj) { Engine.Destroy(obj, 0); }
		public static void DestroyObject(Object obj, float t) { Engine.Destroy(obj, t); }
		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		private bool active = true;
		private readonly Transform t;

		/// <summary>
		/// Any string is accepted here, and CompareTag and FindGameObjectsWithTag only compare
		/// strings, whereas Unity rejects a tag that is not defined in the project with an error.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			t = new Transform();
			Attach(t);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return t; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && (t.parent == null || t.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// Only the flag changes, whereas Unity also sends OnEnable or OnDisable to the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		public bool CompareTag(string tag) { return this.tag == tag; }

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Engine.FillStyles(c);
			Attach(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component
		{
			return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)c).ToArray();
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.destroyed)
					return c;
			return null;
		}
		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy)
				return null;
			Component c = GetComponent(type);
			for (int i = 0; c == null && i < t.childCount; i++)
				c = t.GetChild(i).gameObject.GetComponentInChildren(type);
			return c;
		}
		public Component GetComponentInParent(Type type)
		{
			Component c = GetComponent(type);
			return c != null || t.parent == null ? c : t.parent.gameObject.GetComponentInParent(type);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null, true); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.Send(this, methodName, value, options == SendMessageOptions.RequireReceiver);
		}
		public void BroadcastMessage(string methodName) { Broadcast(methodName, null, true); }
		public void BroadcastMessage(string methodName, object value) { Broadcast(methodName, value, true); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			Broadcast(methodName, value, options == SendMessageOptions.RequireReceiver);
		}
		void Broadcast(string methodName, object value, bool require)
		{
			int n = 0;
			foreach (GameObject g in Engine.Tree(this))
				if (g.activeInHierarchy)
					n += Engine.Send(g, methodName, value, false);
			if (n == 0 && require)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		// Find by name, or by a path from a root when it starts with "/", over active scene objects.
		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject g in Engine.objects)
			{
				if (g.destroyed || g.prefab || !g.activeInHierarchy || g.name != path[0])
					continue;
				if (name.StartsWith("/") && g.t.parent != null)
					continue;
				Transform found = g.t;
				for (int i = 1; found != null && i < path.Length; i++)
					found = found.FindChild(path[i]);
				if (found != null && found.gameObject.activeInHierarchy)
					return found.gameObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject g in Engine.objects)
				if (!g.destroyed && !g.prefab && g.activeInHierarchy && g.tag == tag)
					list.Add(g);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		// Called on each component of a fresh clone once its fields are copied.
		internal virtual void OnCloned(Dictionary<Object, Object> map) { }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool CompareTag(string tag) { return owner.CompareTag(tag); }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public Component GetComponentInChildren(Type type) { return owner.GetComponentInChildren(type); }
		public Component GetComponentInParent(Type type) { return owner.GetComponentInParent(type); }

		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Collider collider { get { return owner.collider; } }
		public Renderer renderer { get { return owner.renderer; } }
		public AudioSource audio { get { return owner.audio; } }
		public Camera camera { get { return owner.camera; } }

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			owner.SendMessage(methodName, value, options);
		}
		public void BroadcastMessage(string methodName) { owner.BroadcastMessage(methodName); }
		/// <summary>
		/// Component has no overload here that takes a value without options, though Unity's
		/// Component has one.
		/// </summary>
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			owner.BroadcastMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		private bool on = true;
		[NonSerialized] internal bool started;

		public bool enabled
		{
			get { return on; }
			// Switching off calls the internal OnDisabled hook; switching on calls nothing,
			// whereas Unity sends OnEnable.
			set
			{
				if (on && !value)
					OnDisabled();
				on = value;
			}
		}

		internal virtual void OnDisabled() { }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.StartCoroutine(this, (IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null));
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int frame;
		internal object wait;
		internal double resumeAt;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
}

// Stand-in for the Unity 4 engine's physics, kept plain: boxes and spheres aligned to the world
// axes, bodies moved by their velocity, trigger and collision messages between overlapping
// colliders, rays. No collision response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Bodies here gain velocity straight from forces, and only some contact messages are sent;
	/// ForceMode has just Force and Impulse, while Unity's also has Acceleration and
	/// VelocityChange.
	/// </summary>
	public enum ForceMode { Force, Impulse }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public virtual Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.zero); } }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody != null)
						return t.rigidbody;
				return null;
			}
		}
		internal virtual float Radius { get { return -1; } }
		internal Vector3 Velocity
		{
			get
			{
				CharacterController c = this as CharacterController;
				Rigidbody r = attachedRigidbody;
				return c != null ? c.velocity : r != null ? r.velocity : Vector3.zero;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), size); } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * 2 * radius); } }
		internal override float Radius { get { return radius; } }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2;
		public Vector3 velocity { get; internal set; }
		public override Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(center), new Vector3(2 * radius, height, 2 * radius)); }
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		/// <summary>
		/// The velocity changes at once, scaled by Time.deltaTime for Force, whereas Unity stores
		/// the force and applies it in its next physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (!isKinematic)
				velocity = velocity + force / mass * (mode == ForceMode.Force ? Time.deltaTime : 1);
		}
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddTorque(Vector3 torque)
		{
			if (!isKinematic && !freezeRotation)
				angularVelocity = angularVelocity + torque / mass * Time.deltaTime;
		}
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z)); }
		// Pushes away from position, weaker toward the edge of radius; the upwards modifier lowers
		// the point the push comes from.
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier)
		{
			Vector3 d = transform.position - position;
			if (radius > 0 && d.magnitude > radius)
				return;
			float falloff = radius > 0 ? 1 - d.magnitude / radius : 1;
			AddForce(Vector3.Normalize(d + Vector3.up * upwardsModifier) * force * falloff);
		}
	}

	/// <summary>
	/// Unlike Unity's Collision, this gives no contact points.
	/// </summary>
	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
		public Transform transform;
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	/// <summary>
	/// Unlike Unity's RaycastHit, this has no distance or normal.
	/// </summary>
	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		// The body's transform when the collider has one, else the collider's.
		public Transform transform;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static readonly HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();

		static List<Collider> Colliders(bool triggers)
		{
			return Engine.Scene<Collider>().FindAll(c => c.enabled && (triggers || !c.isTrigger));
		}

		static bool IsBody(Collider c) { return c is CharacterController || c.attachedRigidbody != null; }

		static bool Overlap(Collider a, Collider b)
		{
			Bounds x = a.bounds, y = b.bounds;
			if (a.Radius >= 0 && b.Radius >= 0)
				return Vector3.Distance(x.center, y.center) <= a.Radius + b.Radius;
			if (a.Radius >= 0)
				return Touches(y, x.center, a.Radius);
			if (b.Radius >= 0)
				return Touches(x, y.center, b.Radius);
			return x.Intersects(y);
		}

		static bool Touches(Bounds box, Vector3 c, float r)
		{
			Vector3 a = box.min, b = box.max;
			Vector3 p = new Vector3(Mathf.Clamp(c.x, a.x, b.x), Mathf.Clamp(c.y, a.y, b.y), Mathf.Clamp(c.z, a.z, b.z));
			return Vector3.Distance(p, c) <= r;
		}

		// One physics step: agents and bodies move, then overlapping pairs get their messages.
		internal static void Step(float dt)
		{
			foreach (NavMeshAgent agent in Engine.Scene<NavMeshAgent>())
				agent.Move(dt);
			foreach (Rigidbody r in Engine.Scene<Rigidbody>())
				if (!r.isKinematic)
				{
					if (r.useGravity)
						r.velocity = r.velocity + gravity * dt;
					r.velocity = r.velocity * Mathf.Max(0, 1 - r.drag * dt);
					r.transform.position = r.transform.position + r.velocity * dt;
				}
			List<Collider> all = Colliders(true);
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.transform.root == b.transform.root || !(IsBody(a) || IsBody(b)) || !Overlap(a, b))
						continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(pair);
					bool trigger = a.isTrigger || b.isTrigger;
					if (!contacts.Contains(pair))
					{
						if (trigger)
							Both(a, b, "OnTriggerEnter");
						else
						{
							// Solid pairs get only OnCollisionEnter here; Unity also sends
							// OnCollisionStay and OnCollisionExit, which never happen in this
							// stub.
							Engine.Send(a.gameObject, "OnCollisionEnter", Hit(a, b), false);
							Engine.Send(b.gameObject, "OnCollisionEnter", Hit(b, a), false);
						}
					}
					else if (trigger)
						Both(a, b, "OnTriggerStay");
				}
			foreach (KeyValuePair<Collider, Collider> gone in contacts)
				if (!now.Contains(gone) && (gone.Key.isTrigger || gone.Value.isTrigger) && all.Contains(gone.Key) && all.Contains(gone.Value))
					Both(gone.Key, gone.Value, "OnTriggerExit");
			contacts.Clear();
			contacts.UnionWith(now);
		}

		static void Both(Collider a, Collider b, string message)
		{
			Engine.Send(a.gameObject, message, b, false);
			if (!b.destroyed)
				Engine.Send(b.gameObject, message, a, false);
		}

		static Collision Hit(Collider self, Collider other)
		{
			Collision c = new Collision();
			c.collider = other;
			c.rigidbody = other.attachedRigidbody;
			c.transform = c.rigidbody != null ? c.rigidbody.transform : other.transform;
			c.gameObject = other.gameObject;
			c.relativeVelocity = self.Velocity - other.Velocity;
			return c;
		}

		// The nearest enabled solid collider along the ray, skipping those that hold the origin.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = Vector3.Normalize(direction);
			float best = maxDistance;
			foreach (Collider c in Colliders(false))
			{
				Bounds b = c.bounds;
				float t = c.Radius >= 0 ? SphereHit(b.center, c.Radius, origin, d) : BoxHit(b, origin, d);
				if (t < 0 || t > best)
					continue;
				best = t;
				hitInfo.collider = c;
				hitInfo.point = origin + d * t;
				Rigidbody r = c.attachedRigidbody;
				hitInfo.transform = r != null ? r.transform : c.transform;
			}
			return hitInfo.collider != null;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			RaycastHit h;
			return Raycast(origin, direction, out h, maxDistance);
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo); }

		// Distance along the ray to the box, or -1; a box that holds the origin is skipped.
		static float BoxHit(Bounds b, Vector3 o, Vector3 d)
		{
			if (b.Contains(o))
				return -1;
			float near = 0, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9)
				{
					if (os[i] < lo[i] || os[i] > hi[i])
						return -1;
					continue;
				}
				float t1 = (lo[i] - os[i]) / ds[i], t2 = (hi[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}

		static float SphereHit(Vector3 c, float r, Vector3 o, Vector3 d)
		{
			Vector3 m = o - c;
			float b = Vector3.Dot(m, d), q = m.sqrMagnitude - r * r;
			if (q <= 0 || b > 0)
				return -1;
			float disc = b * b - q;
			return disc < 0 ? -1 : -b - (float)Math.Sqrt(disc);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders(true).FindAll(c => c.Radius >= 0
				? Vector3.Distance(c.bounds.center, position) <= c.Radius + radius
				: Touches(c.bounds, position, radius)).ToArray();
		}

		public static bool CheckSphere(Vector3 position, float radius) { return OverlapSphere(position, radius).Length > 0; }
	}
}

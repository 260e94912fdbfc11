// Stand-in for the Unity engine's physics (not the engine's code), plain and 2D-minded: box colliders the
// size of their object, bodies that fall and are pushed out of solids x then y, contact messages, and
// raycasts against the boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A box the size of its object's lossyScale around its position.</summary>
	public class Collider : Component
	{
		static int count;
		internal readonly int id = ++count;
		public bool isTrigger;

		internal Vector3 min => transform.position - Half;
		internal Vector3 max => transform.position + Half;
		Vector3 Half
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
			}
		}

		/// <summary>The Rigidbody on this object or the nearest parent, if any.</summary>
		internal Rigidbody body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody)
						return t.rigidbody;
				return null;
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;
		internal Vector3 force;

		public Vector3 position { get => transform.position; set => transform.position = value; }
		public void AddForce(Vector3 force) => this.force += force;
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
		public void MovePosition(Vector3 position) => transform.position = position;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public ContactPoint[] contacts;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

		internal static void Clear() => contacts.Clear();

		static List<Collider> Colliders()
		{
			var all = new List<Collider>();
			foreach (GameObject g in Scene.Live())
				all.AddRange(g.GetComponents<Collider>());
			return all;
		}

		static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

		static Vector3 Set(Vector3 v, int axis, float value)
		{
			if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
			return v;
		}

		/// <summary>How far apart two boxes are on the axis; below zero they overlap.</summary>
		static float Gap(Collider a, Collider b, int axis) =>
			Math.Max(Get(a.min, axis) - Get(b.max, axis), Get(b.min, axis) - Get(a.max, axis));

		static bool Within(Collider a, Collider b, float gap) =>
			Gap(a, b, 0) < gap && Gap(a, b, 1) < gap && Gap(a, b, 2) < gap;

		/// <summary>
		/// Hits the nearest collider on the mask's layers that the ray enters within distance; one it starts
		/// inside is not hit.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = default;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int axis = 0; axis < 3; axis++)
				{
					float o = Get(ray.origin, axis), d = Get(ray.direction, axis), lo = Get(c.min, axis), hi = Get(c.max, axis);
					if (Math.Abs(d) < 1e-9f)
					{
						if (o < lo || o > hi)
							exit = float.NegativeInfinity;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter <= exit && enter >= 0 && enter <= distance && (!found || enter < hitInfo.distance))
				{
					found = true;
					hitInfo = new RaycastHit { transform = c.transform, point = ray.origin + ray.direction * enter, distance = enter };
				}
			}
			return found;
		}

		/// <summary>
		/// One fixed step: bodies fall and move x then y, each time pushed out of the solid colliders they
		/// overlap; then contacts are compared with the last step's and their messages sent to both objects.
		/// </summary>
		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			List<Collider> colliders = Colliders();
			foreach (GameObject g in Scene.Live())
			{
				Rigidbody body = g.rigidbody;
				if (!body)
					continue;
				Vector3 force = body.force;
				body.force = Vector3.zero;
				if (body.isKinematic)
					continue;
				Vector3 v = body.velocity + (gravity + force / body.mass) * dt;
				Collider[] own = Array.FindAll(g.GetComponentsInChildren<Collider>(), c => !c.isTrigger && c.body == body);
				for (int axis = 0; axis < 2; axis++)
				{
					g.transform.position = Set(g.transform.position, axis, Get(g.transform.position, axis) + Get(v, axis) * dt);
					foreach (Collider c in own)
						foreach (Collider solid in colliders)
							if (!solid.isTrigger && solid.body != body && Within(c, solid, -1e-4f))
								v = PushOut(g.transform, c, solid, v);
				}
				body.velocity = v;
			}
			Contacts(colliders);
		}

		/// <summary>
		/// Moves the body out of the solid along x or y, whichever it is less deep in, to the nearer side; its
		/// speed into the solid on that axis stops.
		/// </summary>
		static Vector3 PushOut(Transform body, Collider c, Collider solid, Vector3 v)
		{
			int axis = Gap(c, solid, 0) >= Gap(c, solid, 1) ? 0 : 1;
			float up = Get(solid.max, axis) - Get(c.min, axis), down = Get(solid.min, axis) - Get(c.max, axis);
			float shift = up < -down ? up : down;
			body.position = Set(body.position, axis, Get(body.position, axis) + shift);
			return Get(v, axis) * shift < 0 ? Set(v, axis, 0) : v;
		}

		static void Contacts(List<Collider> colliders)
		{
			var now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = a.body, rb = b.body;
					if ((ra || rb) && ra != rb && Within(a, b, 0.01f))
						now[a.id < b.id ? (a, b) : (b, a)] = a.isTrigger || b.isTrigger;
				}
			var old = contacts;
			contacts = now;
			foreach (var pair in old)
				if (!now.ContainsKey(pair.Key) && Live(pair.Key.Item1) && Live(pair.Key.Item2))
					Send(pair.Key, pair.Value, "Exit");
			foreach (var pair in now)
				if (Live(pair.Key.Item1) && Live(pair.Key.Item2))
					Send(pair.Key, pair.Value, old.ContainsKey(pair.Key) ? "Stay" : "Enter");
		}

		static bool Live(Collider c) => c && c.gameObject.activeInHierarchy;

		/// <summary>A collider's messages go to its Rigidbody's object if it has one, else to its own.</summary>
		static GameObject Owner(Collider c) => c.body ? c.body.gameObject : c.gameObject;

		static void Send((Collider a, Collider b) pair, bool trigger, string phase)
		{
			GameObject a = Owner(pair.a), b = Owner(pair.b);
			if (trigger)
			{
				Scene.Send(a, "OnTrigger" + phase, pair.b, SendMessageOptions.DontRequireReceiver);
				Scene.Send(b, "OnTrigger" + phase, pair.a, SendMessageOptions.DontRequireReceiver);
				return;
			}
			ContactPoint[] points = Points(pair.a, pair.b);
			Scene.Send(a, "OnCollision" + phase, new Collision { gameObject = b, contacts = points }, SendMessageOptions.DontRequireReceiver);
			Scene.Send(b, "OnCollision" + phase, new Collision { gameObject = a, contacts = points }, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>The corners of the region where the two boxes meet, at its middle depth.</summary>
		static ContactPoint[] Points(Collider a, Collider b)
		{
			Vector3 lo = Vector3.zero, hi = Vector3.zero;
			for (int axis = 0; axis < 3; axis++)
			{
				float l = Math.Max(Get(a.min, axis), Get(b.min, axis)), h = Math.Min(Get(a.max, axis), Get(b.max, axis));
				if (l > h)
					l = h = (l + h) / 2;
				lo = Set(lo, axis, l);
				hi = Set(hi, axis, h);
			}
			float z = (lo.z + hi.z) / 2;
			return new[]
			{
				new ContactPoint { point = new Vector3(lo.x, lo.y, z) }, new ContactPoint { point = new Vector3(hi.x, lo.y, z) },
				new ContactPoint { point = new Vector3(lo.x, hi.y, z) }, new ContactPoint { point = new Vector3(hi.x, hi.y, z) },
			};
		}
	}
}

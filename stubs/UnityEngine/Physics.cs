// Stand-in for the Unity engine's 2D physics (UnityEngine): a light, axis-aligned version that
// moves bodies under gravity, pushes dynamic bodies out of solid colliders, sends trigger and
// collision messages, and answers raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
		public float mass = 1f;
		bool kinematic;

		/// <summary>Taken out of physics control: as in the engine of that time, turning it on stops the body.</summary>
		public bool isKinematic { get { return kinematic; } set { if (value && !kinematic) velocity = Vector2.zero; kinematic = value; } }
		public float drag;
		internal Vector2? moveTarget;
		internal Vector2 force;

		public void AddForce(Vector2 f) { AddForce(f, ForceMode2D.Force); }

		public void AddForce(Vector2 f, ForceMode2D mode)
		{
			if (mode == ForceMode2D.Impulse) velocity += f / mass;
			else force += f;
		}

		public void MovePosition(Vector2 position) { moveTarget = position; }
		public Vector2 position { get { return transform.position; } }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		internal virtual Vector2 LocalSize { get { return Vector2.one; } }
		internal virtual Vector2 LocalCenter { get { return Vector2.zero; } }

		/// <summary>The world box: the local box turned and scaled with the transform.</summary>
		public Bounds bounds
		{
			get
			{
				Vector2 h = LocalSize * 0.5f, c = offset + LocalCenter;
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue), max = new Vector3(float.MinValue, float.MinValue);
				for (int i = 0; i < 4; i++)
				{
					Vector3 p = transform.TransformPoint(new Vector3(c.x + (i % 2 == 0 ? -h.x : h.x), c.y + (i < 2 ? -h.y : h.y), 0));
					min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y));
					max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y));
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}

		internal bool Live { get { return enabled && !destroyed && go.inScene && go.activeInHierarchy; } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2 LocalSize { get { return size; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		/// <summary>
		/// Collision, contacts and raycasts here treat the circle as its square box, whereas Unity
		/// uses the true circle, so bodies touch and stop at the box corners.
		/// </summary>
		internal override Vector2 LocalSize { get { return new Vector2(radius * 2, radius * 2); } }
	}

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };

		// The line's box, given a little thickness so that bodies can stand on it.
		internal override Vector2 LocalSize { get { Bounds b = Box(); return new Vector2(Math.Max(b.size.x, 0.05f), Math.Max(b.size.y, 0.05f)); } }
		internal override Vector2 LocalCenter { get { return Box().center; } }

		Bounds Box()
		{
			float minX = float.MaxValue, maxX = float.MinValue, minY = float.MaxValue, maxY = float.MinValue;
			foreach (Vector2 p in points)
			{
				minX = Math.Min(minX, p.x); maxX = Math.Max(maxX, p.x);
				minY = Math.Min(minY, p.y); maxY = Math.Max(maxY, p.y);
			}
			return points.Length == 0 ? new Bounds() : new Bounds(new Vector3((minX + maxX) / 2, (minY + maxY) / 2), new Vector3(maxX - minX, maxY - minY));
		}
	}

	public class HingeJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public Rigidbody2D rigidbody { get { return collider.attachedRigidbody; } }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector2 gravity = new Vector2(0, -9.81f);
		public static bool queriesHitTriggers = true;
		// The game's setting: a ray cast from inside a collider does not hit it.
		public static bool queriesStartInColliders = false;

		static readonly HashSet<long> ignoredPairs = new HashSet<long>();
		static readonly HashSet<int> ignoredLayers = new HashSet<int>();
		static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();
		static readonly Dictionary<Rigidbody2D, Bounds> previous = new Dictionary<Rigidbody2D, Bounds>();

		class Contact { public Collider2D a, b; public bool trigger; }

		static long Key(Collider2D a, Collider2D b)
		{
			int x = Math.Min(a.id, b.id), y = Math.Max(a.id, b.id);
			return ((long)x << 32) | (uint)y;
		}

		public static void IgnoreCollision(Collider2D a, Collider2D b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore)
		{
			if (ignore) ignoredPairs.Add(Key(a, b)); else ignoredPairs.Remove(Key(a, b));
		}

		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			int k = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
			if (ignore) ignoredLayers.Add(k); else ignoredLayers.Remove(k);
		}

		static bool Ignored(Collider2D a, Collider2D b)
		{
			int l1 = a.go.layer, l2 = b.go.layer;
			return ignoredPairs.Contains(Key(a, b)) || ignoredLayers.Contains(Math.Min(l1, l2) * 32 + Math.Max(l1, l2));
		}

		internal static void Reset()
		{
			contacts.Clear();
			previous.Clear();
			ignoredPairs.Clear();
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, DefaultRaycastLayers); }

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D();
			float bestT = float.PositiveInfinity;
			float len = direction.magnitude;
			if (len < 1e-6f) return best;
			Vector2 d = direction / len;
			foreach (Collider2D c in Simulation.Colliders)
			{
				if (!c.Live || (layerMask & (1 << c.go.layer)) == 0 || (c.isTrigger && !queriesHitTriggers)) continue;
				// The ray is tested against the collider's world box, not its shape: rotated boxes
				// and circles are hit where their axis-aligned box is, unlike Unity, which tests
				// the actual shape.
				Bounds b = c.bounds;
				bool inside = origin.x > b.min.x && origin.x < b.max.x && origin.y > b.min.y && origin.y < b.max.y;
				if (inside && !queriesStartInColliders) continue;
				float t = inside ? 0f : Enter(origin, d, b);
				if (t <= distance && t < bestT)
				{
					bestT = t;
					// The normal here is always the reverse of the ray direction, whereas Unity
					// gives the normal of the surface that was hit. A ray going down-right at 45
					// degrees that strikes flat ground gets a diagonal normal here, where Unity
					// gives straight up.
					best = new RaycastHit2D { collider = c, point = origin + d * t, distance = t, normal = -d };
				}
			}
			return best;
		}

		// Slab test: where the ray enters the box, or infinity.
		static float Enter(Vector2 o, Vector2 d, Bounds b)
		{
			float tmin = 0f, tmax = float.PositiveInfinity;
			float[] os = { o.x, o.y }, ds = { d.x, d.y }, mins = { b.min.x, b.min.y }, maxs = { b.max.x, b.max.y };
			for (int i = 0; i < 2; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f)
				{
					if (os[i] < mins[i] || os[i] > maxs[i]) return float.PositiveInfinity;
					continue;
				}
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			return tmin <= tmax ? tmin : float.PositiveInfinity;
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody2D rb in Simulation.Bodies.ToArray())
			{
				if (rb.destroyed || !rb.go.activeInHierarchy) continue;
				previous[rb] = BodyBounds(rb);
				// A hinge to no other body holds the body at its anchor in the world (its swing is left out).
				HingeJoint2D hinge = rb.GetComponent<HingeJoint2D>();
				if (hinge != null && hinge.enabled && hinge.connectedBody == null) { rb.velocity = rb.force = Vector2.zero; continue; }
				if (rb.moveTarget != null)
				{
					rb.transform.position = new Vector3(rb.moveTarget.Value.x, rb.moveTarget.Value.y, rb.transform.position.z);
					rb.moveTarget = null;
				}
				else
				{
					if (!rb.isKinematic)
					{
						rb.velocity += (gravity * rb.gravityScale + rb.force / rb.mass) * dt;
						rb.velocity *= 1f / (1f + dt * rb.drag);
					}
					rb.transform.position += (Vector3)(rb.velocity * dt);
				}
				rb.force = Vector2.zero;
			}
			foreach (Rigidbody2D rb in Simulation.Bodies.ToArray())
			{
				if (!rb.destroyed && !rb.isKinematic && rb.go.activeInHierarchy) Resolve(rb);
			}
			UpdateContacts();
		}

		static Bounds BodyBounds(Rigidbody2D rb)
		{
			foreach (Collider2D c in Solids(rb)) return c.bounds;
			return new Bounds(rb.transform.position, Vector3.zero);
		}

		static IEnumerable<Collider2D> Solids(Rigidbody2D rb)
		{
			foreach (Collider2D c in Simulation.Colliders)
			{
				if (c.Live && !c.isTrigger && c.attachedRigidbody == rb) yield return c;
			}
		}

		// Pushes a dynamic body out of the solid colliders it overlaps and takes away its
		// velocity into them. The side it came from decides the push, so fast bodies don't pass
		// through thin ground.
		static void Resolve(Rigidbody2D rb)
		{
			Bounds before;
			previous.TryGetValue(rb, out before);
			foreach (Collider2D mine in new List<Collider2D>(Solids(rb)))
			{
				foreach (Collider2D other in Simulation.Colliders.ToArray())
				{
					if (!other.Live || other.isTrigger || other.attachedRigidbody == rb || Ignored(mine, other)) continue;
					// Overlap and push-out use the axis-aligned world boxes, so a rotated collider
					// blocks as its enclosing box, unlike Unity, which resolves against the real
					// rotated shape.
					Bounds a = mine.bounds, b = other.bounds;
					float dx = Math.Min(a.max.x - b.min.x, b.max.x - a.min.x);
					float dy = Math.Min(a.max.y - b.min.y, b.max.y - a.min.y);
					bool fellThrough = dx > 0 && before.size != Vector3.zero && before.min.y >= b.max.y - 0.01f && a.min.y < b.max.y;
					bool roseThrough = dx > 0 && before.size != Vector3.zero && before.max.y <= b.min.y + 0.01f && a.max.y > b.min.y;
					if (!(dx > 0 && dy > 0) && !fellThrough && !roseThrough) continue;
					Vector3 push;
					if (fellThrough) push = new Vector3(0, b.max.y - a.min.y);
					else if (roseThrough) push = new Vector3(0, b.min.y - a.max.y);
					else if (before.size != Vector3.zero && (before.max.x <= b.min.x + 0.01f || before.min.x >= b.max.x - 0.01f) && dy > 0.02f)
						push = new Vector3(a.center.x < b.center.x ? -dx : dx, 0);
					else if (dy <= dx) push = new Vector3(0, a.center.y < b.center.y ? -dy : dy);
					else push = new Vector3(a.center.x < b.center.x ? -dx : dx, 0);
					rb.transform.position += push;
					Vector2 v = rb.velocity;
					if (push.y > 0 && v.y < 0 || push.y < 0 && v.y > 0) v.y = 0;
					if (push.x > 0 && v.x < 0 || push.x < 0 && v.x > 0) v.x = 0;
					rb.velocity = v;
				}
			}
		}

		// Works out which pairs touch now, then sends Enter, Stay and Exit.
		static void UpdateContacts()
		{
			Dictionary<long, Contact> now = new Dictionary<long, Contact>();
			Collider2D[] all = Simulation.Colliders.ToArray();
			Rigidbody2D[] bodies = new Rigidbody2D[all.Length];
			Bounds[] boxes = new Bounds[all.Length];
			for (int i = 0; i < all.Length; i++)
			{
				if (!all[i].Live) continue;
				bodies[i] = all[i].attachedRigidbody;
				boxes[i] = all[i].bounds;
			}
			for (int i = 0; i < all.Length; i++)
			{
				if (!all[i].Live) continue;
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider2D a = all[i], b = all[j];
					if (!b.Live) continue;
					Rigidbody2D ra = bodies[i], rbB = bodies[j];
					if (ra == null && rbB == null || ra == rbB || Ignored(a, b)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					float dx = Math.Min(boxes[i].max.x - boxes[j].min.x, boxes[j].max.x - boxes[i].min.x);
					float dy = Math.Min(boxes[i].max.y - boxes[j].min.y, boxes[j].max.y - boxes[i].min.y);
					bool touching;
					if (trigger) touching = dx > 0 && dy > 0;
					else
					{
						bool dynamic = ra != null && !ra.isKinematic || rbB != null && !rbB.isKinematic;
						touching = dynamic && dx > -0.01f && dy > -0.01f && (dx > 0.001f || dy > 0.001f);
					}
					if (touching) now[Key(a, b)] = new Contact { a = a, b = b, trigger = trigger };
				}
			}
			Dictionary<long, Contact> before = contacts;
			contacts = now;
			foreach (KeyValuePair<long, Contact> p in now)
			{
				string kind = before.ContainsKey(p.Key) ? "Stay" : "Enter";
				Send(p.Value, kind);
			}
			foreach (KeyValuePair<long, Contact> p in before)
			{
				// A pair in which either collider was destroyed gets no Exit message here, while
				// Unity 2D still sends the Exit callback when a collider goes away.
				if (!now.ContainsKey(p.Key) && !p.Value.a.destroyed && !p.Value.b.destroyed) Send(p.Value, "Exit");
			}
		}

		static void Send(Contact c, string kind)
		{
			string message = (c.trigger ? "OnTrigger" : "OnCollision") + kind + "2D";
			Deliver(c.a, c.b, message, c.trigger);
			Deliver(c.b, c.a, message, c.trigger);
		}

		// To the scripts on the collider's object and on its body's object.
		static void Deliver(Collider2D self, Collider2D other, string message, bool trigger)
		{
			object arg = trigger ? (object)other : new Collision2D { collider = other };
			List<GameObject> targets = new List<GameObject> { self.go };
			Rigidbody2D rb = self.attachedRigidbody;
			if (rb != null && rb.go != self.go) targets.Add(rb.go);
			foreach (GameObject go in targets)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component comp in go.components.ToArray())
				{
					if (comp is MonoBehaviour && !comp.destroyed) Messages.Invoke(comp, message, arg);
				}
			}
		}
	}
}

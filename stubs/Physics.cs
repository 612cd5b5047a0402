// Stand-in for the Unity engine (UnityEngine): plain 2D physics on bounding boxes: gravity, landing on colliders, friction, contact messages, the layer rule, Raycast.
using System;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
	public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

	[Flags]
	public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public RigidbodyType2D bodyType { get; set; }
		public RigidbodyConstraints2D constraints { get; set; }
		public float mass { get; set; } = 1;
		public float gravityScale { get; set; } = 1;
		/// <summary>
		/// The body is empty because bodies never sleep here, whereas in Unity this wakes a
		/// sleeping body.
		/// </summary>
		public void WakeUp() { }
		/// <summary>One physics step of a continuous force: velocity += force * 0.02 / mass.</summary>
		public void AddForce(Vector2 force) { velocity += force * (0.02f / mass); }

		internal bool grounded;

		/// <summary>One step: gravity (Dynamic only), friction while it rests, the move, and a
		/// Dynamic body lands where a solid collider of its own (on it or a child) falls onto a
		/// solid collider that its layer meets.</summary>
		internal void Move(float dt, List<Collider2D> solids)
		{
			if (bodyType == RigidbodyType2D.Static) return;
			bool dynamic = bodyType == RigidbodyType2D.Dynamic;
			Vector2 v = velocity;
			if (dynamic) v.y -= 9.81f * gravityScale * dt;
			// Friction is a fixed coefficient of 0.4 while grounded, which is Unity's default
			// friction, whatever physics material the colliders have.
			if (dynamic && grounded) v.x = Math.Max(Math.Abs(v.x) - 0.4f * 9.81f * gravityScale * dt, 0) * Math.Sign(v.x);
			Vector2 d = v * dt;
			if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) d.x = 0;
			if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) d.y = 0;
			transform.position += (Vector3)d;
			grounded = false;
			if (dynamic && d.y < 0)
			{
				// A box lands where its centre was above the other's top and its bottom is now below it.
				float lift = float.NegativeInfinity;
				foreach (Collider2D own in GetComponentsInChildren<Collider2D>())
				{
					if (!own.enabled || own.isTrigger || Physics2D.BodyOf(own) != this) continue;
					Bounds b = own.bounds;
					foreach (Collider2D c in solids)
					{
						Bounds o = c.bounds;
						if (o.max.y >= b.min.y && o.max.y <= b.center.y - d.y && o.min.x < b.max.x && o.max.x > b.min.x && Physics2D.BodyOf(c) != this && Physics2D.Meet(own, c)) lift = Math.Max(lift, o.max.y - b.min.y);
					}
				}
				if (lift > float.NegativeInfinity)
				{
					transform.position += new Vector3(0, lift, 0);
					v.y = 0;
					grounded = true;
				}
			}
			velocity = v;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		internal virtual Vector2 Size { get { return Vector2.one; } }
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.localScale;
				return new Bounds(transform.position + (Vector3)offset, new Vector3(Size.x * Math.Abs(s.x), Size.y * Math.Abs(s.y), 0));
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		internal override Vector2 Size { get { return size; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		/// <summary>
		/// A circle is treated as its bounding square for landing, contacts and raycasts, unlike
		/// Unity, which uses the true circle.
		/// </summary>
		internal override Vector2 Size { get { return new Vector2(radius * 2, radius * 2); } }
	}

	public class CapsuleCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(0.5f, 1);
		internal override Vector2 Size { get { return size; } }
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
		public Collider2D collider { get; internal set; }
		public Collider2D otherCollider { get; internal set; }
		public Rigidbody2D rigidbody { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = -5;

		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>(new Pair());

		/// <summary>The physics step: bodies move, then the contacts that began and ended send
		/// OnTrigger/OnCollision Enter2D and Exit2D to the scripts on each collider's object and its
		/// body's object. A new contact waits until those scripts have started.</summary>
		internal static void Step(float dt)
		{
			List<Collider2D> live = new List<Collider2D>();
			foreach (Component c in Host.comps) if (c is Collider2D col && !col.destroyed && col.isActiveAndEnabled) live.Add(col);
			List<Collider2D> solids = live.FindAll(c => !c.isTrigger);
			foreach (Component c in Host.comps.ToArray())
				if (c is Rigidbody2D rb && !rb.destroyed && rb.gameObject.activeInHierarchy) rb.Move(dt, solids);

			HashSet<(Collider2D, Collider2D)> next = new HashSet<(Collider2D, Collider2D)>(new Pair());
			Rigidbody2D[] body = live.ConvertAll(BodyOf).ToArray();
			Bounds[] box = live.ConvertAll(c => c.bounds).ToArray();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider2D a = live[i], b = live[j];
					if (body[i] == null && body[j] == null || body[i] == body[j] || !Meet(a, b) || !Overlap(box[i], box[j])) continue;
					if (touching.Contains((a, b))) next.Add((a, b));
					else if (!a.destroyed && !b.destroyed && Started(a) && Started(b))
					{
						next.Add((a, b));
						Contact(a, b, "Enter2D");
					}
				}
			foreach ((Collider2D a, Collider2D b) in touching) if (!next.Contains((a, b))) Contact(a, b, "Exit2D");
			touching = next;
		}

		internal static void Clear() { touching.Clear(); ignored.Clear(); }

		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

		/// <summary>The project's layer rule: colliders on these two layers neither touch nor land on each other.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore) { ignored.Add((layer1, layer2)); ignored.Add((layer2, layer1)); }
			else { ignored.Remove((layer1, layer2)); ignored.Remove((layer2, layer1)); }
		}

		internal static bool Meet(Collider2D a, Collider2D b) { return !ignored.Contains((a.gameObject.layer, b.gameObject.layer)); }

		internal static Rigidbody2D BodyOf(Collider2D c)
		{
			for (Transform t = c.transform; t != null; t = t.parent) if (t.gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D rb) return rb;
			return null;
		}

		static bool Overlap(Bounds a, Bounds b) { return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y; }

		static List<GameObject> Receivers(Collider2D c)
		{
			List<GameObject> l = new List<GameObject> { c.gameObject };
			Rigidbody2D rb = BodyOf(c);
			if (rb != null && rb.gameObject != c.gameObject) l.Add(rb.gameObject);
			return l;
		}

		static bool Started(Collider2D c)
		{
			foreach (GameObject g in Receivers(c)) foreach (Component m in g.comps) if (m.isOn && !m.started && m is MonoBehaviour) return false;
			return true;
		}

		static void Contact(Collider2D a, Collider2D b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			foreach (GameObject g in Receivers(a)) Host.Send(g, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? (object)b : new Collision2D { gameObject = b.gameObject, collider = b, otherCollider = a, rigidbody = BodyOf(b) });
			foreach (GameObject g in Receivers(b)) Host.Send(g, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? (object)a : new Collision2D { gameObject = a.gameObject, collider = a, otherCollider = b, rigidbody = BodyOf(a) });
		}

		sealed class Pair : IEqualityComparer<(Collider2D, Collider2D)>
		{
			public bool Equals((Collider2D, Collider2D) x, (Collider2D, Collider2D) y) { return ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2); }
			public int GetHashCode((Collider2D, Collider2D) p) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(p.Item1) * 31 + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(p.Item2); }
		}

		/// <summary>The segment against the boxes of active enabled colliders; a box that strictly
		/// contains the origin is skipped. Triggers are hit too.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			Vector2 d = direction.normalized;
			// When nothing is hit, the result keeps a null collider but its distance is set to the
			// requested maximum, where Unity's empty hit has distance 0.
			RaycastHit2D best = new RaycastHit2D { distance = distance };
			foreach (Component c in Host.comps)
			{
				Collider2D col = c as Collider2D;
				if (col == null || col.destroyed || !col.isActiveAndEnabled || (layerMask & (1 << col.gameObject.layer)) == 0) continue;
				Bounds b = col.bounds;
				Vector3 min = b.min, max = b.max;
				// Unity by default reports a collider that contains the origin as a hit at
				// distance 0, but here that collider is skipped.
				if (origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y) continue;
				float t0 = 0, t1 = best.distance;
				if (!Slab(origin.x, d.x, min.x, max.x, ref t0, ref t1) || !Slab(origin.y, d.y, min.y, max.y, ref t0, ref t1)) continue;
				if (best.collider == null || t0 < best.distance) best = new RaycastHit2D { collider = col, distance = t0, point = origin + d * t0 };
			}
			return best;
		}

		static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
		{
			if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
			float a = (min - o) / d, b = (max - o) / d;
			if (a > b) { float t = a; a = b; b = t; }
			t0 = Math.Max(t0, a);
			t1 = Math.Min(t1, b);
			return t0 <= t1;
		}
	}
}

// Stand-in for the Unity engine (UnityEngine): 2D physics (bodies, colliders, contacts, Raycast); no gravity, no contacts.
using System;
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
		public void WakeUp() { }
		/// <summary>One physics step of a continuous force: velocity += force * 0.02 / mass.</summary>
		public void AddForce(Vector2 force) { velocity += force * (0.02f / mass); }

		internal void Move(float dt)
		{
			if (bodyType == RigidbodyType2D.Static) return;
			Vector2 d = velocity * dt;
			if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) d.x = 0;
			if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) d.y = 0;
			transform.position += (Vector3)d;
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

		/// <summary>The segment against the boxes of active enabled colliders; a box that strictly
		/// contains the origin is skipped. Triggers are hit too.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			Vector2 d = direction.normalized;
			RaycastHit2D best = new RaycastHit2D { distance = distance };
			foreach (Component c in Host.comps)
			{
				Collider2D col = c as Collider2D;
				if (col == null || col.destroyed || !col.isActiveAndEnabled || (layerMask & (1 << col.gameObject.layer)) == 0) continue;
				Bounds b = col.bounds;
				Vector3 min = b.min, max = b.max;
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

// Stand-in for the Unity engine (UnityEngine): Transform, a translation-only hierarchy.
using System.Collections;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion rotation { get; set; } = Quaternion.identity;
		/// <summary>
		/// In this stub, local and world rotation are the same value.
		/// </summary>
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

		public Vector3 position
		{
			// World position is only the sum of the parents' local positions. Unity also applies
			// each parent's rotation and scale.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Transform parent { get { return _parent; } set { SetParent(value); } }
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) position = world;
			if (p != null && p.go.isAsset) Host.MakeAsset(go);
			else if (!go.isAsset) Host.SyncTree(go);
		}

		/// <summary>A direct child by name, or a "Child/Grandchild" path.</summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
	}
}

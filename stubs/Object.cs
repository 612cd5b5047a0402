// Stand-in for the Unity engine (UnityEngine): Object, GameObject and Component.
using System;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Uses the short type name, so an object shows as "Cube (GameObject)" where Unity prints
		/// "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		internal Object CopySelf() { Object o = (Object)MemberwiseClone(); o.destroyed = false; return o; }

		public static Object Instantiate(Object original) { return Host.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Host.Clone(original, position, rotation); }

		public static void Destroy(Object obj) { Host.DestroyNow(obj); }
		public static void Destroy(Object obj, float t) { if (t <= 0) Host.DestroyNow(obj); else Host.DestroyLater(obj, t); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g != null) g.dontDestroy = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, isAsset, dontDestroy, dying;
		readonly Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform.go = this;
			comps.Add(_transform);
			Host.objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
		/// the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is stored here, while Unity accepts only layers 0 to 31 and reports an error for
		/// others.
		/// </summary>
		public int layer { get; set; }
		public bool isStatic { get; set; }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); } }
		[Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			if (!isAsset) Host.SyncTree(this);
		}

		public T GetComponent<T>() { foreach (Component c in comps) if (c is T t) return t; return default(T); }
		public Component GetComponent(Type type) { foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
		public T[] GetComponents<T>() { List<T> l = new List<T>(); foreach (Component c in comps) if (c is T t) l.Add(t); return l.ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> l = new List<T>();
			Collect(this, includeInactive, l);
			return l.ToArray();
		}
		static void Collect<T>(GameObject g, bool includeInactive, List<T> l)
		{
			if (!includeInactive && !g.activeInHierarchy) return;
			foreach (Component c in g.comps) if (c is T t) l.Add(t);
			foreach (Transform ch in g._transform.children) Collect(ch.gameObject, includeInactive, l);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return _transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			Host.Added(c);
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in comps.ToArray()) if (c is MonoBehaviour mb && !mb.destroyed) Host.Call(mb, methodName, value);
		}

		public static GameObject Find(string name) { return Host.FindPath(name, true); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// A tag that is not defined just finds nothing and gives null in this stub, unlike Unity,
		/// which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in Host.objects) if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject g in Host.objects) if (g.tag == tag && g.activeInHierarchy) l.Add(g);
			return l.ToArray();
		}
	}

	public class Component : Object
	{
		// Engine bookkeeping (never copied by Instantiate).
		internal GameObject go;
		internal bool awoken, isOn, started, pendingBuild;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public bool CompareTag(string t) { return go.tag == t; }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { go.SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}
}

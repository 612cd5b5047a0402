// Stand-in for the Unity engine's player (namespace UnityHost, not Unity API): frame loop, lifecycle, scene changes, Instantiate copies and the host's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityHost
{
	public static class Host
	{
		/// <summary>Builds the scene of that name; called inside a build block on each scene change.</summary>
		public static Action<string> SceneBuilder;
		public static Action<string> Log = Console.WriteLine;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> comps = new List<Component>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Tweener> tweens = new List<Tweener>();
		static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
		static List<Component> built = new List<Component>();
		static int building, invokeSeq;
		internal static double now;
		internal static string pendingScene;
		const double Eps = 1e-6;

		internal sealed class Pending
		{
			public readonly MonoBehaviour owner;
			public readonly string name;
			public readonly double due;
			public readonly int seq = invokeSeq++;
			public Pending(MonoBehaviour owner, string name, double due) { this.owner = owner; this.name = name; this.due = due; }
		}

		// ---- Scenes and building

		public static void BeginBuild() { building++; }

		/// <summary>Awake then OnEnable for each component made during the build (creation order)
		/// whose object is active in the hierarchy; the others wait for their activation.</summary>
		public static void EndBuild()
		{
			if (building == 0 || --building > 0) return;
			List<Component> list = built;
			built = new List<Component>();
			foreach (Component c in list) c.pendingBuild = false;
			foreach (Component c in list) Sync(c);
		}

		/// <summary>The scene change at once: all but DontDestroyOnLoad objects go, then SceneBuilder(name).</summary>
		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null && !g.dontDestroy) DestroyNow(g);
			covers.RemoveAll(c => c.destroyed);
			Application.loadedLevelName = name;
			Log("scene: " + name);
			BeginBuild();
			try { if (SceneBuilder != null) SceneBuilder(name); }
			finally { EndBuild(); }
		}

		/// <summary>Destroys everything and clears all host state (not the prefs, not SceneBuilder/Log).</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.comps) { c.destroyed = true; c.isOn = false; }
			}
			objects.Clear(); comps.Clear(); covers.Clear(); invokes.Clear(); coroutines.Clear(); tweens.Clear(); doomed.Clear(); built.Clear();
			building = 0; pendingScene = null; now = 0;
			Resources.assets.Clear(); Input.Clear(); IT_Gesture.Clear(); Physics2D.Clear();
			Time.timeScale = 1; Time.frameCount = 0; Time.deltaTime = 0; Time.unscaledTime = 0;
			Application.loadedLevelName = "";
		}

		public static void UsePrefsFile(string path) { PlayerPrefs.Use(path); }
		/// <summary>Every pref as a "key = value" line, sorted by key.</summary>
		public static string PrefsText() { return PlayerPrefs.Text(); }

		// ---- Frame loop

		/// <summary>One frame: Starts, (Fixed/Late)Update, due Invokes, coroutines, tweens, the
		/// physics step, delayed Destroys, then a pending scene change.</summary>
		public static void Step(float dt = 1f / 60f)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.unscaledTime += dt;
			Time.deltaTime = dt * Time.timeScale;
			now += Time.deltaTime;
			Input.NextFrame();

			Component[] snap = comps.ToArray();
			foreach (Component c in snap)
				if (c.isOn && !c.started && c is MonoBehaviour mb) { c.started = true; Message(mb, "Start"); }
			foreach (string phase in new[] { "FixedUpdate", "Update", "LateUpdate" })
				foreach (Component c in snap)
					if (c.isOn && c.started && c is MonoBehaviour mb) Message(mb, phase, null);

			List<Pending> due = invokes.FindAll(p => p.due <= now + Eps);
			due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.seq.CompareTo(b.seq));
			foreach (Pending p in due)
				if (invokes.Remove(p) && !p.owner.destroyed) Call(p.owner, p.name, null);

			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (co.frame == Time.frameCount || (co.waitFor != null && !co.waitFor.done) || now + Eps < co.wakeAt) continue;
				Advance(co);
			}
			coroutines.RemoveAll(co => co.done);

			foreach (Tweener t in tweens.ToArray())
			{
				if (!t.killed && t.target == null) t.killed = true;
				if (!t.killed && t.step(Time.deltaTime)) t.killed = true;
			}
			tweens.RemoveAll(t => t.killed);

			Physics2D.Step(Time.deltaTime);

			List<(Object obj, double due)> gone = doomed.FindAll(d => d.due <= now + Eps);
			doomed.RemoveAll(d => d.due <= now + Eps);
			foreach ((Object obj, double _) in gone) DestroyNow(obj);

			Input.EndFrame();
			if (pendingScene != null) LoadScene(pendingScene);
		}

		/// <summary>Frames of 1/60 s until that much unscaled time has passed.</summary>
		public static void Run(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds * 60 - 1e-3); n > 0; n--) Step();
		}

		// ---- Assets and the host's inputs

		/// <summary>An asset object: outside the scene, no lifecycle; children put under it are assets too.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject g = new GameObject(name);
			MakeAsset(g);
			return g;
		}

		public static void AddResource(string path, Object asset) { Resources.assets[path] = asset; }

		public static void Trigger(GameObject target, GameObject other) { Send(target, "OnTriggerEnter2D", ColliderOf(other)); }
		public static void Trigger(GameObject target, string tag) { Trigger(target, Temp(tag)); }

		public static void SetAxis(string name, float v) { Input.axes[name] = v; }
		public static void KeyDown(string key) { Input.keysNext.Add(key); }
		public static void MouseDown(int b) { Input.downNext.Add(b); }
		public static void SetMouse(int b, bool held) { if (held) Input.held.Add(b); else Input.held.Remove(b); }
		public static void Drag(Vector2 pos) { IT_Gesture.Drag(new DragInfo(pos)); }

		/// <summary>Adds to a control's On Click (a slider's On Value Changed) the call of target's
		/// method, with a fixed argument, or null for the tap's own value, as the editor wires it.</summary>
		public static void Wire(UnityEngine.UI.Selectable control, MonoBehaviour target, string method, object arg = null) { control.calls.Add((target, method, arg)); }
		public static IReadOnlyList<(MonoBehaviour target, string method, object arg)> Wired(UnityEngine.UI.Selectable control) { return control.calls; }

		static readonly List<GameObject> covers = new List<GameObject>();

		/// <summary>Marks a layer that, while active, takes the taps meant for every control drawn
		/// before it in its canvas (earlier in the hierarchy's order) and outside itself.</summary>
		public static void Cover(GameObject layer) { covers.Add(layer); }

		public static bool Covered(UnityEngine.UI.Selectable control)
		{
			foreach (GameObject c in covers)
				if (!c.destroyed && c.activeInHierarchy && c.transform.root == control.transform.root && Before(control.transform, c.transform)) return true;
			return false;
		}

		/// <summary>Whether a is drawn before b: earlier in a depth-first walk of their hierarchy,
		/// so a parent before its children.</summary>
		static bool Before(Transform a, Transform b)
		{
			List<int> pa = Order(a), pb = Order(b);
			for (int i = 0; i < pa.Count && i < pb.Count; i++) if (pa[i] != pb[i]) return pa[i] < pb[i];
			return pa.Count < pb.Count;
		}

		static List<int> Order(Transform t)
		{
			List<int> path = new List<int>();
			for (; t.parent != null; t = t.parent) path.Insert(0, t.parent.children.IndexOf(t));
			return path;
		}

		public static List<GameObject> Objects() { return new List<GameObject>(objects); }

		/// <summary>A scene object by name or "Parent/Child" path, active or not; the first in creation order.</summary>
		public static GameObject Find(string path) { return FindPath(path, false); }

		internal static GameObject FindPath(string path, bool activeOnly)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject g in objects)
			{
				if (activeOnly && !g.activeInHierarchy) continue;
				Transform t = g.transform;
				int i = parts.Length - 1;
				while (i >= 0 && (object)t != null && t.name == parts[i]) { t = t.parent; i--; }
				if (i < 0) return g;
			}
			return null;
		}

		static Collider2D ColliderOf(GameObject g) { return g.GetComponent<Collider2D>() ?? g.AddComponent<BoxCollider2D>(); }
		static GameObject Temp(string tag)
		{
			GameObject g = new GameObject(tag) { tag = tag };
			MakeAsset(g);
			return g;
		}
		/// <summary>A physics message: only to behaviours that are on and have started.</summary>
		internal static void Send(GameObject target, string msg, object arg)
		{
			foreach (Component c in target.comps.ToArray()) if (c.isOn && c.started && c is MonoBehaviour mb) Message(mb, msg, arg);
		}

		// ---- Engine internals

		internal static void MakeAsset(GameObject g)
		{
			g.isAsset = true;
			Drop(objects, g);
			foreach (Component c in g.comps) { Drop(comps, c); Drop(built, c); c.pendingBuild = false; }
			foreach (Transform t in g.transform.children) MakeAsset(t.gameObject);
		}

		internal static void Added(Component c)
		{
			if (c.go.isAsset) return;
			comps.Add(c);
			if (building > 0) { c.pendingBuild = true; built.Add(c); }
			else Sync(c);
		}

		/// <summary>Brings a behaviour's Awake/OnEnable/OnDisable up to its object's state.</summary>
		internal static void Sync(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || c.destroyed || c.pendingBuild || c.go.isAsset || c.go.dying) return;
			bool act = c.go.activeInHierarchy;
			if (act && !c.awoken)
			{
				c.awoken = true;
				Message(mb, "Awake");
				if (c.destroyed || c.go.dying) return;
				act = c.go.activeInHierarchy;
			}
			bool want = act && c.awoken && mb.enabled;
			if (want != c.isOn) { c.isOn = want; Message(mb, want ? "OnEnable" : "OnDisable"); }
			if (!act) foreach (Coroutine co in coroutines) if (co.owner == mb) co.done = true;
		}

		internal static void SyncTree(GameObject g)
		{
			foreach (Component c in g.comps.ToArray()) Sync(c);
			foreach (Transform t in g.transform.children.ToArray()) SyncTree(t.gameObject);
		}

		internal static void DestroyLater(Object o, float t) { doomed.Add((o, now + t)); }

		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed || o is Transform) return;
			GameObject g = o as GameObject;
			if (g == null)
			{
				if (o is Component c) { Kill(c); Drop(c.go.comps, c); }
				else o.destroyed = true;
				return;
			}
			if (g.dying) return;
			g.dying = true;
			foreach (Transform t in g.transform.children.ToArray()) DestroyNow(t.gameObject);
			foreach (Component c in g.comps.ToArray()) Kill(c);
			g.destroyed = true;
			if (g.transform._parent != null) Drop(g.transform._parent.children, g.transform);
			Drop(objects, g);
		}

		static void Kill(Component c)
		{
			if (c is MonoBehaviour mb && !c.go.isAsset)
			{
				if (c.isOn) { c.isOn = false; Message(mb, "OnDisable"); }
				if (c.awoken) Message(mb, "OnDestroy");
			}
			c.destroyed = true;
			Drop(comps, c);
			Drop(built, c);
		}

		/// <summary>Instantiate: a live copy of the hierarchy and of every component's fields, with
		/// references into the source hierarchy pointing into the copy.</summary>
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) { Object o = original.CopySelf(); o.name = original.name + "(Clone)"; return o; }
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject root = CopyTree(src, null, map, sources);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = pos ?? src.transform.position;
			root.transform.rotation = rot ?? src.transform.rotation;
			foreach (Component s in sources)
				for (Type t = s.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(map[s], Copy(f.GetValue(s), map));
			foreach (Component s in sources) Added((Component)map[s]);
			return original is Component oc ? (Object)map[oc] : root;
		}

		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map, List<Component> sources)
		{
			GameObject g = new GameObject(s.name) { tag = s.tag, layer = s.layer, isStatic = s.isStatic };
			g.self = s.self;
			Transform st = s.transform, gt = g.transform;
			if (parent != null) { gt._parent = parent; parent.children.Add(gt); }
			gt.localPosition = st.localPosition;
			gt.localScale = st.localScale;
			gt.rotation = st.rotation;
			map[s] = g;
			map[st] = gt;
			foreach (Component c in s.comps)
			{
				if (c is Transform) continue;
				Component d = (Component)Activator.CreateInstance(c.GetType(), true);
				d.go = g;
				g.comps.Add(d);
				map[c] = d;
				sources.Add(c);
			}
			foreach (Transform ch in st.children) CopyTree(ch.gameObject, gt, map, sources);
			return g;
		}

		static object Copy(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object) return map.TryGetValue(v, out object m) ? m : v;
			if (v is Array a)
			{
				Array n = (Array)a.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < n.Length; i++) n.SetValue(Copy(a.GetValue(i), map), i);
				return n;
			}
			Type type = v.GetType();
			if (type.IsGenericType && v is IList l)
			{
				IList n = (IList)Activator.CreateInstance(type);
				foreach (object e in l) n.Add(Copy(e, map));
				return n;
			}
			if (type.IsGenericType && v is IDictionary d)
			{
				IDictionary n = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry e in d) n[e.Key] = Copy(e.Value, map);
				return n;
			}
			return v;
		}

		/// <summary>List.Remove by reference (Remove uses Equals, and destroyed Objects equal null).</summary>
		static void Drop<T>(List<T> list, T item) where T : class
		{
			int i = list.FindIndex(e => ReferenceEquals(e, item));
			if (i >= 0) list.RemoveAt(i);
		}

		internal static void AddTween(Tweener tw)
		{
			foreach (Tweener t in tweens) if (ReferenceEquals(t.target, tw.target) && t.kind == tw.kind) t.killed = true;
			tweens.Add(tw);
		}

		internal static void Advance(Coroutine co)
		{
			co.frame = Time.frameCount;
			co.waitFor = null;
			co.wakeAt = 0;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch { co.done = true; throw; }
			if (!more) { co.done = true; return; }
			object y = co.routine.Current;
			if (y is WaitForSeconds w) co.wakeAt = now + w.seconds;
			else if (y is Coroutine c) co.waitFor = c;
			else if (y is IEnumerator e) co.waitFor = co.owner.StartCoroutine(e);
		}

		static readonly Dictionary<(Type, string), (MethodInfo m, bool arg)> methods = new Dictionary<(Type, string), (MethodInfo, bool)>();

		/// <summary>Calls the instance method of that name (any visibility, base classes too) with
		/// no argument or with arg; returns its result, null when there is no such method.</summary>
		internal static object Call(object target, string name, object arg)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name), out var found))
			{
				for (Type t = type; t != null && found.m == null; t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == name && mi.GetParameters().Length <= 1) { found = (mi, mi.GetParameters().Length == 1); break; }
				methods[(type, name)] = found;
			}
			if (found.m == null) return null;
			return found.m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, found.arg ? new[] { arg } : null, null);
		}

		/// <summary>A message of the engine; one written as a coroutine (IEnumerator Start()) starts as one.</summary>
		static void Message(MonoBehaviour mb, string name, object arg = null)
		{
			if (Call(mb, name, arg) is IEnumerator e) mb.StartCoroutine(e);
		}
	}
}

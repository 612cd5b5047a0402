using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;

/// <summary>
/// The player's part: a line is a button click, a wait, a touch or a look at the screen.
/// </summary>
public static class Commands
{
	public static string Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
			case "wait": Host.Run(Num(w[1])); return "";
			case "show": return Shown();
			case "prefs": return Host.PrefsText();
			case "drag": Host.Drag(new Vector2(Num(w[1]), Num(w[2]))); Host.Step(); return "";
			case "key":
				if (w[1] == "mouse") Host.MouseDown(0); else Host.KeyDown(w[1]);
				Host.Step();
				return "";
			case "axis": Host.SetAxis(w[1], Num(w[2])); return "";
			case "hit": return Hit(w[1], w[2]);
		}
		return Click(w);
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>
	/// OnTriggerEnter2D on the object from a collider of that tag: a live one if the scene has it.
	/// </summary>
	static string Hit(string name, string tag)
	{
		GameObject target = Host.Find(name);
		if (target == null) return "no object " + name;
		foreach (GameObject obj in Host.Objects())
		{
			if (obj.activeInHierarchy && obj.tag == tag && obj.GetComponent<Collider2D>() != null)
			{
				Host.Trigger(target, obj);
				return "";
			}
		}
		Host.Trigger(target, tag);
		return "";
	}

	/// <summary>
	/// A button's click: a public handler of the component of that type (an active one first), or
	/// of the named object's, with its arguments read as the handler's parameters ask.
	/// </summary>
	static string Click(string[] w)
	{
		string head = w[0];
		GameObject named = null;
		int slash = head.LastIndexOf('/');
		if (slash >= 0)
		{
			named = Host.Find(head.Substring(0, slash));
			if (named == null) return "no object " + head.Substring(0, slash);
			head = head.Substring(slash + 1);
		}
		int dot = head.LastIndexOf('.');
		if (dot < 0) return "unknown command " + w[0];
		string typeName = head.Substring(0, dot), method = head.Substring(dot + 1);
		// An active one first; a button may also call a component whose window is hidden.
		MonoBehaviour target = null;
		foreach (GameObject obj in named != null ? new System.Collections.Generic.List<GameObject> { named } : Host.Objects())
		{
			foreach (MonoBehaviour m in obj.GetComponents<MonoBehaviour>())
			{
				if (m.GetType().Name == typeName && (target == null || obj.activeInHierarchy && !target.gameObject.activeInHierarchy)) target = m;
			}
		}
		if (target == null) return "no " + typeName;
		MethodInfo mi = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
		if (mi == null) return "no handler " + head;
		ParameterInfo[] ps = mi.GetParameters();
		object[] args = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
		{
			string a = i + 1 < w.Length ? w[i + 1] : "0";
			Type t = ps[i].ParameterType;
			args[i] = t == typeof(string) ? a : t == typeof(bool) ? (object)(a == "true" || a == "1") : Convert.ChangeType(a, t, CultureInfo.InvariantCulture);
		}
		mi.Invoke(target, args);
		Host.Step();
		return "";
	}

	/// <summary>
	/// Every active text on the screen with its object's path.
	/// </summary>
	public static string Shown()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject obj in Host.Objects())
		{
			Text text = obj.GetComponent<Text>();
			if (text == null || !text.isActiveAndEnabled || string.IsNullOrEmpty(text.text)) continue;
			string path = obj.name;
			for (Transform p = obj.transform.parent; p != null; p = p.parent) path = p.gameObject.name + "/" + path;
			sb.Append(path).Append(": ").Append(text.text.Replace("\n", " ")).Append('\n');
		}
		return sb.ToString().TrimEnd('\n');
	}
}

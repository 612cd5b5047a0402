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
	/// A tap on a control wired to Type.Method (on the named object's component for Name/Type.Method;
	/// with a fixed argument, the command's argument picks the control): the first one enabled,
	/// active in the hierarchy and not covered calls that handler, as in Unity; else nothing is called.
	/// A slider takes the argument as its value, kept to its range, and hands that value on.
	/// </summary>
	static string Click(string[] w)
	{
		string head = w[0], name = null;
		int slash = head.LastIndexOf('/');
		if (slash >= 0)
		{
			name = head.Substring(0, slash);
			head = head.Substring(slash + 1);
		}
		int dot = head.LastIndexOf('.');
		if (dot < 0) return "unknown command " + w[0];
		string typeName = head.Substring(0, dot), method = head.Substring(dot + 1);
		Selectable refused = null;
		foreach (GameObject obj in Host.Objects())
		{
			foreach (Selectable control in obj.GetComponents<Selectable>())
			{
				foreach (var call in Host.Wired(control))
				{
					if (call.target == null || call.target.GetType().Name != typeName || call.method != method) continue;
					if (name != null && !("/" + PathOf(call.target.gameObject)).EndsWith("/" + name)) continue;
					if (call.arg != null && w.Length > 1 && !call.arg.Equals(Arg(w[1], call.arg.GetType()))) continue;
					if (control.enabled && obj.activeInHierarchy && !Host.Covered(control))
					{
						if (!(control is Slider slider)) return Call(call.target, method, call.arg, w);
						slider.value = Num(w.Length > 1 ? w[1] : "0");
						return Call(call.target, method, slider.value, w);
					}
					if (refused == null || obj.activeInHierarchy && !refused.gameObject.activeInHierarchy) refused = control;
				}
			}
		}
		if (refused == null) return "no button for " + w[0];
		return Kind(refused) + PathOf(refused.gameObject) + (!refused.gameObject.activeInHierarchy ? " is hidden" : refused.enabled ? " is covered" : " is off");
	}

	/// <summary>
	/// The handler with the fixed argument, or with the command's arguments read as its parameters ask.
	/// </summary>
	static string Call(MonoBehaviour target, string method, object arg, string[] w)
	{
		MethodInfo mi = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
		if (mi == null) return "no handler " + w[0];
		ParameterInfo[] ps = mi.GetParameters();
		object[] args = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++) args[i] = arg ?? Arg(i + 1 < w.Length ? w[i + 1] : "0", ps[i].ParameterType);
		mi.Invoke(target, args);
		Host.Step();
		return "";
	}

	static object Arg(string a, Type t)
	{
		return t == typeof(string) ? a : t == typeof(bool) ? (object)(a == "true" || a == "1") : Convert.ChangeType(a, t, CultureInfo.InvariantCulture);
	}

	static string Kind(Selectable control) { return control is Slider ? "slider " : "button "; }

	static string PathOf(GameObject obj)
	{
		string path = obj.name;
		for (Transform p = obj.transform.parent; p != null; p = p.parent) path = p.gameObject.name + "/" + path;
		return path;
	}

	/// <summary>
	/// Every active text on the screen with its object's path, then the visible buttons (and sliders)
	/// with what each calls, as a command taps it; "(off)" marks one switched off, "(covered)" one under a window.
	/// </summary>
	public static string Shown()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject obj in Host.Objects())
		{
			Text text = obj.GetComponent<Text>();
			if (text == null || !text.isActiveAndEnabled || string.IsNullOrEmpty(text.text)) continue;
			sb.Append(PathOf(obj)).Append(": ").Append(text.text.Replace("\n", " ")).Append('\n');
		}
		foreach (GameObject obj in Host.Objects())
		{
			foreach (Selectable control in obj.GetComponents<Selectable>())
			{
				if (!obj.activeInHierarchy || Host.Wired(control).Count == 0) continue;
				sb.Append(Kind(control)).Append(PathOf(obj)).Append(!control.enabled ? " (off):" : Host.Covered(control) ? " (covered):" : ":");
				string sep = " ";
				foreach (var call in Host.Wired(control))
				{
					sb.Append(sep).Append(call.target.name).Append('/').Append(call.target.GetType().Name).Append('.').Append(call.method);
					if (call.arg != null) sb.Append(' ').Append(call.arg is bool on ? (on ? "true" : "false") : call.arg);
					sep = ", ";
				}
				sb.Append('\n');
			}
		}
		return sb.ToString().TrimEnd('\n');
	}
}

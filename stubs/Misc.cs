// Stand-in for the Unity engine (UnityEngine): Time, Input, Application, QualitySettings, Resources, Debug and LayerMask.
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get { return (float)Host.now; } }
		public static float unscaledTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	/// <summary>Reads the state the host sets (Host.SetAxis, KeyDown, MouseDown, SetMouse).</summary>
	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<string> keysNext = new HashSet<string>(), keys = new HashSet<string>();
		internal static HashSet<int> downNext = new HashSet<int>(), down = new HashSet<int>();
		internal static readonly HashSet<int> held = new HashSet<int>();

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
		/// <summary>
		/// Returns the same host-set value as GetAxis, and neither one smooths its value, unlike
		/// Unity, where GetAxis eases toward the raw value.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		public static bool GetKeyDown(string name) { return keys.Contains(name); }
		public static bool GetMouseButton(int button) { return held.Contains(button) || down.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(button); }

		internal static void NextFrame()
		{
			keys = keysNext; keysNext = new HashSet<string>();
			down = downNext; downNext = new HashSet<int>();
		}
		internal static void EndFrame() { keys.Clear(); down.Clear(); }
		internal static void Clear() { axes.Clear(); keys.Clear(); keysNext.Clear(); down.Clear(); downNext.Clear(); held.Clear(); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>Done at the end of the current frame (Host.Step).</summary>
		public static void LoadLevel(string name) { Host.pendingScene = name; }
		public static void OpenURL(string url) { Host.Log("OpenURL: " + url); }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Log(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Warnings and errors go through the plain Log path, so their severity is lost.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log(message); }
	}

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
		};

		/// <summary>The built-in layers, then 8, 9, ... for other names in the order first asked.</summary>
		public static int NameToLayer(string layerName)
		{
			// An unknown name gets a new number from 8 up, unlike Unity, which returns -1 for an
			// undefined layer.
			if (!layers.TryGetValue(layerName, out int l)) layers[layerName] = l = 8 + layers.Count - 5;
			return l;
		}
	}
}

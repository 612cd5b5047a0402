using System.IO;
using UnityEngine;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays from a fresh engine and its own save file, through the host's scene builders.
/// </summary>
public abstract class TestBase
{
	string prefsFile;

	/// <summary>
	/// A new empty save; PlayerPrefs set after this go into the save the scene loads.
	/// </summary>
	protected void Prefs()
	{
		Host.Reset();
		prefsFile = Path.GetTempFileName();
		Host.UsePrefsFile(prefsFile);
	}

	protected void Load(string scene)
	{
		if (prefsFile == null) Prefs();
		Scenes.Start(scene, null);
		Host.Run(0.05f);
	}

	protected static void Run(float seconds) { Host.Run(seconds); }

	protected static string Do(string line) { return Commands.Do(line); }

	protected static string Shown() { return Commands.Shown(); }

	protected static T Find<T>() where T : Component
	{
		foreach (GameObject obj in Host.Objects())
		{
			T c = obj.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}
}

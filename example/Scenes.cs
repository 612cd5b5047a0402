using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityHost;

/// <summary>
/// What the editor's scenes hold: each scene's objects are built by its builder on a scene change.
/// </summary>
public static class Scenes
{
	public static void Build(string name)
	{
		switch (name)
		{
			case "Home": HomeScene.Build(); break;
			case "Event": EventScene.Build(); break;
			case "Main": MainScene.Build(); break;
			case "ButtonSetting": ButtonSettingScene.Build(); break;
			case "Barbarian": BarbarianScene.Build(); break;
			default: Debug.Log("no scene " + name); break;
		}
	}

	/// <summary>
	/// A fresh start of the player: engine, statics, the project's physics settings and resources anew, then the first scene.
	/// </summary>
	public static void Start(string scene, string prefsFile)
	{
		Host.Reset();
		if (prefsFile != null) Host.UsePrefsFile(prefsFile);
		ResetStatics();
		// The project's layer rule: a ground checker (and a corpse moved to its layer) meets only the ground and the blocks.
		int checker = LayerMask.NameToLayer("GroundCheker"), ground = LayerMask.NameToLayer("Ground"), block = LayerMask.NameToLayer("Block");
		for (int l = 0; l < 32; l++) if (l != ground && l != block) Physics2D.IgnoreLayerCollision(checker, l);
		Host.SceneBuilder = Build;
		StageResources.Register();
		Host.LoadScene(scene);
	}

	static Dictionary<FieldInfo, object> firstValues;

	/// <summary>
	/// The game's statics back to the values they had when the program started.
	/// </summary>
	static void ResetStatics()
	{
		if (firstValues == null)
		{
			firstValues = new Dictionary<FieldInfo, object>();
			foreach (Type t in new[] { typeof(GlobalParam), typeof(GetState) })
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!f.IsLiteral) firstValues[f] = f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null);
				}
			}
		}
		foreach (var kv in firstValues)
		{
			object v = kv.Value is Array a ? a.Clone() : kv.Value is ICollection ? Activator.CreateInstance(kv.Key.FieldType) : kv.Value;
			kv.Key.SetValue(null, v);
		}
	}
}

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
	/// A fresh start of the player: engine, statics and resources anew, then the first scene.
	/// </summary>
	public static void Start(string scene, string prefsFile)
	{
		Host.Reset();
		if (prefsFile != null) Host.UsePrefsFile(prefsFile);
		typeof(GlobalParam).TypeInitializer.Invoke(null, null);
		typeof(GetState).TypeInitializer?.Invoke(null, null);
		Host.SceneBuilder = Build;
		StageResources.Register();
		Host.LoadScene(scene);
	}
}

/*
 * Loads each listed scene from a fresh save, runs it five seconds and checks it is still the
 * loaded level.
 */
using UnityEngine;
using Xunit;

public class SceneSmokeTests : TestBase
{
	[Theory]
	[InlineData("Home")]
	[InlineData("Event")]
	[InlineData("Main")]
	[InlineData("ButtonSetting")]
	[InlineData("Barbarian")]
	public void EverySceneBuildsAndRuns(string scene)
	{
		Prefs();
		PlayerPrefs.SetInt("GameDataInstance", 1);
		Load(scene);
		Run(5f);
		Assert.Equal(scene, Application.loadedLevelName);
	}
}

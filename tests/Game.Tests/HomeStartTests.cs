/*
 * Builds the save that Home tests start from and checks what Home does on start. That covers new
 * and reset saves, the daily login bonus, tutorials, settings and the ad banner. HomeTestBase.Home
 * creates game data and marks tutorials 0 to 16 seen. It also stamps the login claim with the
 * current time and sets ReviewWindowFlg 1, then applies the test's keys, so any of these defaults
 * can be undone. Walk presses an area button and allows 1.1 s for the walk.
 */
using System;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>
/// A Home save that has seen every tutorial and claimed today's login bonus, changed by the given keys
/// (int, float, text; null deletes), then Home loaded and a second run.
/// </summary>
public abstract class HomeTestBase : TestBase
{
	protected HomeControoler home;

	protected void Home(params (string key, object value)[] keys)
	{
		Prefs();
		GetState.GameDataInstance();
		for (int i = 0; i <= 16; i++) PlayerPrefs.SetInt("TrainingTyutorealFlg" + i, 1);
		// The claim time is stored as DateTime ticks in a string; the login test moves it back by
		// whole minutes.
		PlayerPrefs.SetString("GetLoginBunasTime", DateTime.Now.Ticks.ToString());
		PlayerPrefs.SetInt("ReviewWindowFlg", 1);
		foreach (var (key, value) in keys)
		{
			// Keys are applied after the defaults, so they override them. Any value that is not an
			// int, float or string deletes the key.
			if (value is int n) PlayerPrefs.SetInt(key, n);
			else if (value is float f) PlayerPrefs.SetFloat(key, f);
			else if (value is string s) PlayerPrefs.SetString(key, s);
			else PlayerPrefs.DeleteKey(key);
		}
		Load("Home");
		// Home's start-up is given 1.2 s before the controller is looked up.
		Run(1.2f);
		home = Find<HomeControoler>();
	}

	/// <summary>Walks to the Dungeon, Strong or Center area, whose menu buttons show on arrival.</summary>
	protected void Walk(string area)
	{
		Do(area == "Center" ? "HomeControoler.BackCenterButton" : "HomeControoler.Go" + area + "MenuButton");
		Run(1.1f);
	}
}

public class HomeStartTests : HomeTestBase
{
	[Fact]
	public void NewSaveGoesToEventAndResetKeepsSoulsAndTickets()
	{
		Prefs();
		Load("Home");
		Assert.Equal("Event", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("GameDataInstance"));

		// GameDataDellFlg 1 resets the save on start. WeaponLevel, the flag and the stage go to 0,
		// while the 70 souls, the two tickets and SE volume 40 survive.
		Home(("GameDataDellFlg", 1), ("TrainingTyutorealFlg5", 0), ("WeaponLevel", 3), ("HaveSoul", 70), ("ParkGatyaTcikets", 2), ("NowStageNum", 2), ("SEVol", 40f));
		Assert.Equal(0, PlayerPrefs.GetInt("WeaponLevel"));
		Assert.Equal(0, PlayerPrefs.GetInt("GameDataDellFlg"));
		Assert.Equal(0, GlobalParam.stageNum);
		Assert.Equal(70, GlobalParam.haveSoul);
		Assert.Contains("TicketBage/Num: 2", Shown());
		Assert.Contains("初期化されました", Shown());
		Assert.Equal(40, Find<SettingWindow>().seSlider.value);
		// The slider's 40 becomes an audio volume of 0.4.
		Assert.Equal(0.4f, Find<SoundController>().audioSource.volume);
	}

	[Theory]
	[InlineData(1439, false)]
	[InlineData(1441, true)]
	public void LoginBonusAfterOneDayElseTheReviewOnce(int minutes, bool bonus)
	{
		// 1439 minutes is one short of a day of 1440, so no bonus shows and the review window
		// appears; 1441 gives the bonus.
		Home(("GetLoginBunasTime", DateTime.Now.AddMinutes(-minutes).Ticks.ToString()), ("ReviewWindowFlg", 0), ("StartStageNum", 1), ("HaveSoul", 10));
		Assert.Equal(bonus, home.loginBunasWindow.activeSelf);
		Assert.Equal(!bonus, Find<ScialWindow>().gameObject.activeSelf);
		if (bonus)
		{
			// The bonus adds 1000 to the 10 souls set, and the ad button leaves ParkGatyaTcikets
			// at 6.
			Assert.Equal(1010, PlayerPrefs.GetInt("HaveSoul"));
			Assert.Contains("Soul: x 1000", Shown());
			Do("HomeControoler.ShowAdButton_Login");
			Assert.Equal(6, PlayerPrefs.GetInt("ParkGatyaTcikets"));
			Do("HomeControoler.CloseLogionButton");
			Assert.False(home.loginBunasWindow.activeSelf);
		}
		else
		{
			// Without the bonus, the review shows once and ReviewWindowFlg becomes 1.
			Assert.Equal(1, PlayerPrefs.GetInt("ReviewWindowFlg"));
			Do("ScialWindow.CloseButton");
			Assert.False(Find<ScialWindow>().gameObject.activeSelf);
		}
		Assert.False(GlobalParam.windowOpenFlg[0]);
	}

	[Fact]
	public void TutorialBlocksMenusThenCarriesOn()
	{
		// With tutorial 0 unseen, its welcome blocks help until it is closed, and closing saves
		// its flag.
		Home(("TrainingTyutorealFlg0", 0));
		Assert.Contains("ようこそ", Shown());
		Do("HomeControoler.OpenHelpWindow");
		Assert.False(home.helpControoler.gameObject.activeSelf);
		Do("TyutorealControoler.CloseButton");
		Assert.Equal(1, PlayerPrefs.GetInt("TrainingTyutorealFlg0"));
		Do("HomeControoler.OpenHelpWindow");
		Assert.True(home.helpControoler.gameObject.activeSelf);

		// Tutorial 4 shows on start. Tutorial 10 appears when the weapon window is opened and
		// holds that window back until it is closed.
		Home(("TrainingTyutorealFlg4", 0), ("TrainingTyutorealFlg10", 0), ("HaveSoul", 5));
		Assert.Contains("ソウルを手に入れました", Shown());
		Do("TyutorealControoler.CloseButton");
		Walk("Strong");
		Do("HomeControoler.OpenWeaponLevelWindow true");
		Assert.False(home.weaponLevelUpWindow.gameObject.activeSelf);
		Do("TyutorealControoler.CloseButton");
		Assert.Equal(1, PlayerPrefs.GetInt("TrainingTyutorealFlg10"));
		Assert.True(home.weaponLevelUpWindow.gameObject.activeSelf);
	}

	[Fact]
	public void TutorialInMainPausesTime()
	{
		Home(("TrainingTyutorealFlg1", 0));
		Walk("Dungeon");
		Do("HomeControoler.OpenDungeonSelectWindow");
		Do("DungeonPlate0/DungeonPlate.GameStartButton");
		Do("YesNoButtonControoler.YesButton");
		Run(4);
		Assert.Equal("Main", Application.loadedLevelName);
		// Entering Main with tutorial 1 unseen stops time until it is closed.
		Assert.Equal(0f, Time.timeScale);
		Do("TyutorealControoler.CloseButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("TrainingTyutorealFlg1"));
	}

	[Fact]
	public void SettingsSaveVolumesAndOpenButtonLayoutWhileBannerHidesForMenus()
	{
		Home();
		Assert.True(AdNetwork.bannerShown);
		Walk("Strong");
		Do("HomeControoler.OpenWeaponLevelWindow true");
		// The banner hides while the weapon window is open and returns when it closes.
		Assert.False(AdNetwork.bannerShown);
		Do("HomeControoler.CloseLevelWeaponLevelWindow");
		Assert.True(AdNetwork.bannerShown);
		Walk("Center");

		// The BGMObj-tagged source is what the volume setting changes: 30 saves BGMVol 30 and sets
		// the volume to 0.3.
		AudioSource bgm = Kit.Obj("BGM").AddComponent<AudioSource>();
		bgm.gameObject.tag = "BGMObj";
		Do("HomeControoler.OpenSettingWindow");
		Do("SettingWindow.ChangeBGMVol 30");
		Assert.Equal(30f, PlayerPrefs.GetFloat("BGMVol"));
		Assert.Equal(0.3f, bgm.volume, 3);
		Do("HomeControoler.CloseSettingWindow");
		Assert.False(home.settingWindow.gameObject.activeSelf);
		Do("HomeControoler.OpenSettingWindow");
		Do("SettingWindow.ButtonSettingButton");
		Run(0.1f);
		// The button layout item in the settings loads the ButtonSetting scene.
		Assert.Equal("ButtonSetting", Application.loadedLevelName);
	}
}

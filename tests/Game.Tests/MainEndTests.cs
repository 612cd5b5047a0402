/*
 * Tests how a run in Main ends: through the Goal trigger as an area or stage clear, or through
 * giving up from the pause dialog, and the rewards, revivals and scene changes that follow. Each
 * test starts a fresh run with Play, writes save keys before the scene loads, drives the game with
 * Do commands and Run steps, and then checks PlayerPrefs, shown text and loadedLevelName. Goal and
 * GiveUp wrap the two common endings. Both wait 2.2 seconds so the result windows are up before
 * anything is asserted.
 */
using UnityEngine;
using UnityHost;
using Xunit;

public class MainEndTests : MainTest
{
	/// <summary>
	/// Fires the player's Goal trigger and waits 2.2 s. A non-negative total first overwrites
	/// totalGameTime, so Goal(700) gives a clear time of 11:40 (700 s = 11 min 40 s). The default
	/// -1 keeps the run's own time.
	/// </summary>
	void Goal(float total = -1)
	{
		if (total >= 0) GlobalParam.totalGameTime = total;
		Host.Trigger(pl.gameObject, "Goal");
		Run(2.2f);
	}

	// Each key set to 1; a saved ad time means no ad revival is offered.
	static void Set(params string[] keys)
	{
		foreach (string k in keys) PlayerPrefs.SetInt(k, 1);
		PlayerPrefs.SetString("GameOverAdButtonTime", "1");
	}

	/// <summary>
	/// Pauses, confirms giving up and waits for the game over. Both callers set
	/// TrainingTyutorealFlg3 first; without it a tutorial window comes up after the game over, as
	/// the GivingUp test shows.
	/// </summary>
	void GiveUp()
	{
		Do("GameControoler.StopButton");
		Do("YesNoButtonControoler.YesButton");
		Run(2.2f);
	}

	[Fact]
	public void AreaClearSavesListsStonesAndMovesToTheChosenArea()
	{
		// Kills enemy 33 beside the player and triggers its dropped stone on the player, so one
		// stone is held when the goal is reached.
		Play(() => PlayerPrefs.SetInt("TrainingTyutorealFlg8", 1));
		Kill(Spawn(33, 0.5f));
		Host.Trigger(Find<DropMaterial>().gameObject, pl.gameObject);
		Run(1);
		// Souls held before the goal; the area clear must write exactly this count to HaveSoul.
		int souls = set.battleViwe.getSoulNum;
		Goal();
		Assert.True(PlayerPrefs.GetFloat("clearTime") > 0 && PlayerPrefs.GetInt("NowStageAreaNum") == 1 && PlayerPrefs.GetInt("HaveSoul") == souls);
		Assert.True(Shown().Contains("獲得した魔石") && PlayerPrefs.GetInt("MaterialDataNum") == 1);
		Do("MaterialWindow.CloseButton");
		Assert.True(set.gameControoler.gameClearObj.activeSelf && set.gameControoler.nextStageButton.activeSelf);
		Do("GameControoler.NextStargeButton");
		// Picking the next area asks about 1 - 2. A new SettingManerger after 2.6 s shows Main was
		// loaded again, with stageAreaNum now 1.
		Do("DungeonPlate0/DungeonPlate.GameStartButton");
		Assert.Contains("1 - 2 へ向かいますか", Shown());
		Do("YesNoButtonControoler.YesButton");
		Assert.True(set.battleViwe.areaMoveEff.activeSelf);
		Run(2.6f);
		Assert.True(Find<SettingManerger>() != set && GlobalParam.stageAreaNum == 1);
	}

	[Fact]
	public void BackHomeShowsTheNextAreas()
	{
		// Set marks these tutorials seen and stores an ad time, so the area clear reaches the home
		// button with no tutorial or ad window in between.
		Play(() => Set("TrainingTyutorealFlg0", "TrainingTyutorealFlg4", "TrainingTyutorealFlg8"));
		Goal();
		Do("GameControoler.BackHomeButton");
		Run(3.2f);
		Assert.Equal("Home", Application.loadedLevelName);
		Do("HomeControoler.GoDungeonMenuButton");
		Run(1.1f);
		Do("HomeControoler.OpenDungeonSelectWindow");
		Assert.Contains("1 - 2", Shown());
	}

	[Fact]
	public void StageClearGivesRewardsUnlocksTheNextStageAndEndsTheRun()
	{
		Play();
		// Area 9 turns this goal into a stage clear rather than an area clear.
		GlobalParam.stageAreaNum = 9;
		Goal(700);
		// The expected demon power is what GetDemonPoint computes plus 200 (4 * 50) added by the
		// stage clear.
		int point = GetState.GetDemonPoint() + 4 * 50;
		Assert.Contains("StageClearWindow/Time: 11:40", Shown());
		Do("StageClearWindow.CloseButton");
		Assert.Equal(point, PlayerPrefs.GetInt("HaveDemonPower"));
		Assert.Equal(700, PlayerPrefs.GetFloat("BestClearTime0"));
		// Reward keys exist up to index 3 but not 4, StartStageNum becomes 1, and GameDataDellFlg
		// is set to 1.
		Assert.True(PlayerPrefs.HasKey("GetStgeClearReward0_3") && !PlayerPrefs.HasKey("GetStgeClearReward0_4") && PlayerPrefs.GetInt("StartStageNum") == 1 && PlayerPrefs.GetInt("GameDataDellFlg") == 1);
		Run(3.2f);
		Assert.Equal("Home", Application.loadedLevelName);
	}

	[Fact]
	public void BestClearTimeIsKeptOnlyWhenFaster()
	{
		// A saved best of 500 beats the 700-second clear, so 500 is kept.
		Play(() => PlayerPrefs.SetFloat("BestClearTime0", 500));
		GlobalParam.stageAreaNum = 9;
		Goal(700);
		Assert.Equal(500, PlayerPrefs.GetFloat("BestClearTime0"));
	}

	[Fact]
	public void LastAreaPlaysTheEndingOnce()
	{
		// Plays the final area twice: with EndingFlg 0 the Event scene follows, with 1 Home
		// follows.
		foreach (int seen in new[] { 0, 1 })
		{
			Play(() => PlayerPrefs.SetInt("EndingFlg", seen));
			GlobalParam.stageNum = 3;
			GlobalParam.stageAreaNum = 10;
			Goal();
			Do("StageClearWindow.CloseButton");
			Assert.Equal(3, PlayerPrefs.GetInt("StartStageNum"));
			Run(3.2f);
			Assert.Equal(seen == 0 ? "Event" : "Home", Application.loadedLevelName);
		}
	}

	[Fact]
	public void GivingUpShowsTutorial3ThenAdRevivalToHome()
	{
		// RetryNum 2 is what the retry window later shows as the remaining count.
		Play(() => PlayerPrefs.SetInt("RetryNum", 2));
		Do("GameControoler.StopButton");
		Assert.True(Time.timeScale == 0 && Shown().Contains("ゲームを諦めますか"));
		Do("YesNoButtonControoler.YesButton");
		Assert.True(Shown().Contains("GameText: GAME OVER") && PlayerPrefs.GetInt("GameDataDellFlg") == 1);
		Run(2.2f);
		Assert.Contains("ブラッドポイント", Shown());
		Do("TyutorealControoler.CloseButton");
		GameOverWindow w = set.gameControoler.gameOverWindow;
		Assert.True(w.retryWindow.activeSelf && w.adMoviewButton.activeSelf && Shown().Contains("残り回数 2"));
		Do("ADController.ShowAdMoviewButton");
		Assert.True(PlayerPrefs.HasKey("GameOverAdButtonTime") && Shown().Contains("リザレクト"));
		Do("TyutorealControoler.CloseButton");
		// Watching the ad sets GameDataDellFlg back to 0 and plays the revival effect, then Home
		// follows.
		Assert.True(set.gameControoler.rezarectEff.activeSelf && PlayerPrefs.GetInt("GameDataDellFlg") == 0);
		Run(1.6f);
		Assert.Equal("Home", Application.loadedLevelName);
	}

	[Fact]
	public void HalfTheSoulsPayForOneRevival()
	{
		// 7 souls make the revival cost 7 / 2 = 3 by integer division, leaving 4 both in the run
		// and in HaveSoul, with ContenueNum counting the one revival.
		Play(() => { Set("TrainingTyutorealFlg3", "TrainingTyutorealFlg16"); PlayerPrefs.SetInt("HaveSoul", 7); });
		GiveUp();
		Assert.Contains("SoulCost: 3", Shown());
		Do("GameOverWindow/GameOverWindow.RetryButton");
		Assert.True(set.battleViwe.getSoulNum == 4 && PlayerPrefs.GetInt("HaveSoul") == 4 && PlayerPrefs.GetInt("ContenueNum") == 1);
		Run(1.6f);
		Assert.Equal("Home", Application.loadedLevelName);
	}

	[Fact]
	public void RevivalIsOfferedOnceThenTheResultEndsTheRun()
	{
		// ContenueNum at 1 keeps the retry window hidden. LastClearStageArea 2 and LastClearTime
		// 100 are shown as Stage 1 - 3 and Time 01:40.
		Play(() => { Set("TrainingTyutorealFlg3", "ContenueNum"); PlayerPrefs.SetInt("LastClearStageArea", 2); PlayerPrefs.SetFloat("LastClearTime", 100); });
		GiveUp();
		GameOverWindow w = set.gameControoler.gameOverWindow;
		Assert.True(w.gameObject.activeSelf && !w.retryWindow.activeSelf);
		Run(1.1f);
		int point = GetState.GetDemonPoint();
		Assert.Contains("Stage: 1 - 3\nCanvas/GameOverWindow/Time: 01:40\nCanvas/GameOverWindow/Point: +" + point, Shown());
		Assert.NotEqual("", w.hintText.text);
		Do("GameOverWindow.GameendButton");
		Assert.Equal(point, PlayerPrefs.GetInt("HaveDemonPower"));
		Run(1.6f);
		// Ending from the result resets both GameDataDellFlg and ContenueNum to 0.
		Assert.True(Application.loadedLevelName == "Home" && PlayerPrefs.GetInt("GameDataDellFlg") == 0 && PlayerPrefs.GetInt("ContenueNum") == 0);
	}

	[Fact]
	public void PauseStopsTimeCoversThePauseButtonAndNoResumes()
	{
		Play();
		Do("GameControoler.StopButton");
		// The pause dialog covers the pause button, so a second press is refused and Do returns
		// why.
		Assert.Equal("button Canvas/StopButton is covered", Do("GameControoler.StopButton"));
		float t = GlobalParam.gameTime;
		Run(1);
		// While paused, gameTime stays put and nowStep is NONE.
		Assert.True(GlobalParam.gameTime == t && GlobalParam.nowStep == GlobalParam.STEP.NONE);
		Do("YesNoButtonControoler.NoButton");
		Run(0.5f);
		// NoButton resumes the game: timeScale is 1, the step is GAME, and time counts again (more
		// than 0.4 of the 0.5 s run).
		Assert.True(Time.timeScale == 1 && GlobalParam.nowStep == GlobalParam.STEP.GAME && GlobalParam.gameTime > t + 0.4f);
	}
}

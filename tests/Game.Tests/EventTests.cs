/*
 * Plays the Event scene's opening and ending through taps and elapsed time. It checks the typed
 * label text, the windows shown, the time scale and the saved end flag. Label reads the Text of
 * the object named TextLabel plus the index. StartEnding sets the game up the way the game itself
 * sets up its ending. GlobalParam.langage is static, so the English test puts it back to 0 in
 * finally.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

public class EventTests : TestBase
{
	static string Label(int i) { return Host.Find("TextLabel" + i).GetComponent<Text>().text; }

	// As GameControoler.GoEnding does after the last area, from a saved game.
	void StartEnding()
	{
		Prefs();
		PlayerPrefs.SetInt("GameDataInstance", 1);
		Load("Home");
		GlobalParam.endingFlg = true;
		Host.LoadScene("Event");
	}

	[Fact]
	public void NewSaveOpeningTypesEachLineAndTapsThroughToHome()
	{
		Load("Home");
		// On a fresh save, loading Home sends the game straight to Event and records
		// GameDataInstance 1.
		Assert.Equal("Event", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("GameDataInstance"));
		Run(2.5f);
		Assert.StartsWith("かつて", Label(0));
		// At 2.5 s the first line is only partly typed; 1.5 s later it is complete.
		Assert.NotEqual("かつて\n\n人間と魔族による\n\n地上の覇権を巡る争いがあった", Label(0));
		Run(1.5f);
		Assert.Equal("かつて\n\n人間と魔族による\n\n地上の覇権を巡る争いがあった", Label(0));
		for (int line = 1; line < 16; line++)
		{
			Do("key mouse");
			Run(3.4f);
		}
		Assert.Equal("グウェインは\n\nアレスに復讐を果たすべく\n\nかつての力を取り戻す旅に\n\n出たのだった", Label(0));
		Do("key mouse");
		Run(1f);
		Assert.True(Host.Find("backFeed").activeSelf);
		Run(2f);
		Assert.Equal("Home", Application.loadedLevelName);
		GameObject bgm = GameObject.FindWithTag("BGMObj");
		Assert.True(bgm.GetComponent<AudioSource>().isPlaying);
		// Only one BGMObj may exist after the return to Home, and it must be playing.
		Assert.Single(GameObject.FindGameObjectsWithTag("BGMObj"));
	}

	[Fact]
	public void TapDuringClickDelayDoesNotAdvanceAndSkipGoesHome()
	{
		Load("Home");
		Run(2f);
		// This tap at 2 s falls in the click delay and is ignored: 1.5 s later the first line is
		// still shown. The next tap does move on to the second line.
		Do("key mouse");
		Run(1.5f);
		Assert.StartsWith("かつて", Label(0));
		Do("key mouse");
		Run(1f);
		Assert.StartsWith("強大な力", Label(0));
		Do("OpningControoler.SkipButton");
		Run(2.5f);
		Assert.Equal("Home", Application.loadedLevelName);
	}

	[Fact]
	public void EndingAlternatesSpeakersStrikesAndSavesTheEnd()
	{
		StartEnding();
		// The first ending line goes to label 1 and shows speaker 0's box. The next tap switches
		// to label 2 and speaker 1, hiding speaker 0.
		Run(4.1f);
		Assert.Equal("久しいな\nアレス", Label(1));
		Assert.True(Host.Find("charaText0").activeSelf);
		Do("key mouse");
		Run(3.2f);
		Assert.StartsWith("グウェイン・・・!", Label(2));
		Assert.True(Host.Find("charaText1").activeSelf);
		Assert.False(Host.Find("charaText0").activeSelf);
		for (int line = 2; line < 14; line++)
		{
			Do("key mouse");
			Run(3.2f);
		}
		// Row 13, the final strike: slow time, the slash, then the enemy fades away.
		Run(1f);
		// At the final strike, time runs at 0.2 and the enemy animator enters Dead.
		Assert.Equal(0.2f, Time.timeScale);
		Assert.True(Host.Find("slashEff").activeSelf);
		Assert.Equal("Dead", Host.Find("enemy").GetComponent<Animator>().lastState);
		Run(4f);
		Assert.Equal("グハァァァっぁ!!", Label(2));
		Assert.False(Host.Find("enemy").activeSelf);
		Assert.True(Host.Find("enemy").GetComponent<SpriteRenderer>().color.a < 1f);
		Assert.Equal(1f, Time.timeScale);
		for (int line = 14; line < 24; line++)
		{
			Do("key mouse");
			Run(3.2f);
		}
		GameObject window = Host.Find("endingWindow");
		Assert.True(window.activeSelf);
		Assert.StartsWith("ゲームクリアおめでとうございます", window.GetComponentInChildren<Text>().text);
		Do("OpningControoler.EndingButton");
		// EndingButton saves EndingFlg 1; Home then loads and clears GlobalParam.endingFlg.
		Assert.Equal(1, PlayerPrefs.GetInt("EndingFlg"));
		Run(3.2f);
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.False(GlobalParam.endingFlg);
	}

	[Fact]
	public void EnglishEndingRunsThroughItsOwnLinesAndSavesTheEnd()
	{
		StartEnding();
		GlobalParam.langage = 1;
		try
		{
			Run(4.1f);
			Assert.StartsWith("With a bloodcurdling", Label(0));
			for (int line = 1; line < 15; line++)
			{
				Do("key mouse");
				// The test waits 8 s after the thirteenth tap and 3.4 s after each of the others.
				Run(line == 13 ? 8f : 3.4f);
			}
			Assert.Equal("END", Label(0));
			Assert.False(Host.Find("backFeed").activeSelf);
			Do("key mouse");
			Run(1f);
			Assert.True(Host.Find("endingWindow").activeSelf);
			Do("OpningControoler.EndingButton");
			Assert.Equal(1, PlayerPrefs.GetInt("EndingFlg"));
		}
		finally { GlobalParam.langage = 0; }
	}

	[Fact]
	public void EndingSkipOpensTheThankYouWindowAtOnce()
	{
		StartEnding();
		Run(1.5f);
		Do("OpningControoler.SkipButton");
		// A skip during the ending opens the end window at once and stays in Event.
		Assert.True(Host.Find("endingWindow").activeSelf);
		Assert.Equal("Event", Application.loadedLevelName);
	}
}

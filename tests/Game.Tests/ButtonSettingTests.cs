/*
 * Drives the ButtonSetting scene with scripted taps and drags, then checks where the on-screen
 * buttons end up and what is saved for the next run. A third test moves the Barbarian scene's
 * character with axis and key input and reads its animator. Each test loads a scene, sends
 * commands through Do and advances time with Run, asserting on objects and PlayerPrefs between
 * steps.
 */
using UnityEngine;
using UnityHost;
using Xunit;

public class ButtonSettingTests : TestBase
{
	static Vector3 Pos(int i) { return Host.Find("Button" + i).transform.position; }

	[Fact]
	public void DraggedButtonIsSavedAndPlacedInTheNextRun()
	{
		Prefs();
		// GameDataInstance 1 marks an existing save, as in EventTests.StartEnding. The check that
		// the level ends on Home rests on it.
		PlayerPrefs.SetInt("GameDataInstance", 1);
		Load("ButtonSetting");
		Do("ButtonSetting.SetButton 2");
		Do("drag 100 200");
		Assert.Equal(new Vector3(100, 200, 0), Pos(2));
		Do("ButtonSetting.EndSetButton");
		// A drag after EndSetButton must leave button 2 where the first drag put it.
		Do("drag 5 5");
		Assert.Equal(new Vector3(100, 200, 0), Pos(2));
		Do("ButtonSetting.EndSetting");
		Do("ButtonSetting.YesButton");
		Assert.Equal(100f, PlayerPrefs.GetFloat("ButtonPos2_X"));
		Run(0.6f);
		Assert.Equal("Home", Application.loadedLevelName);
		// Loading Main directly shows that GameControoler places Button[2] at the saved 100,200.
		Host.LoadScene("Main");
		Assert.Equal(new Vector3(100, 200, 0), Find<GameControoler>().Button[2].transform.position);
	}

	[Fact]
	public void ResetRestoresDefaultsAndNoClosesTheQuestion()
	{
		Prefs();
		PlayerPrefs.SetFloat("ButtonPos0_X", 7);
		PlayerPrefs.SetFloat("ButtonPos0_Y", 8);
		PlayerPrefs.SetFloat("ButtonPos0_Z", 0);
		Load("ButtonSetting");
		Run(0.1f);
		Assert.Equal(new Vector3(7, 8, 0), Pos(0));
		// Until the reset question is answered, SetButton and drag do nothing, so button 0 stays
		// at 7,8.
		Do("ButtonSetting.ResetSetting");
		Do("ButtonSetting.SetButton 0");
		Do("drag 50 50");
		Assert.Equal(new Vector3(7, 8, 0), Pos(0));
		Do("ButtonSetting.NoButton");
		Assert.False(Host.Find("yesNoWindow").activeSelf);
		Do("ButtonSetting.ResetSetting");
		Do("ButtonSetting.YesButton");
		// Yes restores the default -300,-200 and deletes the saved keys, not just their values.
		Assert.Equal(new Vector3(-300, -200, 0), Pos(0));
		Assert.False(PlayerPrefs.HasKey("ButtonPos0_X"));
	}

	[Fact]
	public void BarbarianRunsTurnsJumpsLandsAndJumpsAgainAttacksDiesAndHurts()
	{
		Load("Barbarian");
		GameObject b = Host.Find("barbarian");
		Animator anim = b.GetComponent<Animator>();
		Do("axis Horizontal -1");
		Run(0.1f);
		Assert.Equal(-1f, b.transform.localScale.x);
		Assert.True(b.transform.position.x < -0.05f);
		Assert.Equal(1, anim.GetInteger("AnimState"));
		Assert.True(anim.GetBool("Grounded"));
		Do("axis Horizontal 0");
		Do("key mouse");
		Do("key k");
		Do("key h");
		Do("key space");
		Run(0.2f);
		// This second space comes 0.2 s into the jump while not grounded. The trigger list still
		// holds four entries afterwards, so that press added none.
		Do("key space");
		Assert.Equal(new[] { "Attack", "Death", "Hurt", "JumpStart" }, anim.triggers.ToArray());
		Assert.False(anim.GetBool("Grounded"));
		Assert.Equal(0, anim.GetInteger("AnimState"));
		Run(2);
		Assert.True(anim.GetBool("Grounded") && b.GetComponent<Rigidbody2D>().velocity.y == 0);
		// After 2 s the body has landed and rests at y 0.02, compared to three decimals.
		Assert.Equal(0.02f, b.transform.position.y, 3);
		Do("key space");
		Assert.Equal("JumpStart", anim.triggers[^1]);
		Assert.Equal(5, anim.triggers.Count);
	}
}

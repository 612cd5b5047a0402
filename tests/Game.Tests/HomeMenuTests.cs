/*
 * Exercises the Home scene's menus from a prepared save. The inherited Home helper applies the
 * given keys, loads Home and keeps its HomeControoler in home, and Walk moves the player to an
 * area before its buttons are used. Buttons are pressed by method name through Do, or by a path
 * such as DemonPlate0/DemonsBonusPlate.Button. The tests then check saved keys, button states and
 * the texts Shown gathers. The English help check puts the static GlobalParam.langage back to 0 in
 * finally.
 */
using System.Linq;
using System;
using UnityEngine;
using UnityHost;
using Xunit;

public class HomeMenuTests : HomeTestBase
{
	[Fact]
	public void LevelUpSpendsSoulsUpToTheCap()
	{
		// 150 souls pay the 100 for weapon level 1 but not the 200 for level 2. The button
		// therefore turns off after one level, and 28 is the new attack.
		Home(("HaveSoul", 150), ("MagicItemIDLevel", 10), ("DemonPower5", 1));
		Walk("Strong");
		Do("HomeControoler.OpenWeaponLevelWindow true");
		WeaponLevelUpWindow w = home.weaponLevelUpWindow;
		Assert.True(w.levelUpButton.enabled);
		Do("WeaponLevelUpWindow.LevelUpButton");
		Assert.Equal(1, PlayerPrefs.GetInt("WeaponLevel"));
		Assert.Equal(50, PlayerPrefs.GetInt("HaveSoul"));
		Assert.Equal("28", w.text[2].text);
		Assert.Equal("200", w.text[3].text);
		Assert.False(w.levelUpButton.enabled);
		// magic: cap 10 + DemonPower5, so level 10 may still rise (if souls allow)
		Assert.Equal("1100", w.magicText[3].text);

		// At WeaponLevel 10, even 99999 souls leave the button off, and text[4] says no further
		// level is possible.
		Home(("HaveSoul", 99999), ("WeaponLevel", 10));
		Walk("Strong");
		Do("HomeControoler.OpenWeaponLevelWindow true");
		Assert.False(home.weaponLevelUpWindow.levelUpButton.enabled);
		Assert.Contains("これ以上", home.weaponLevelUpWindow.text[4].text);
	}

	[Fact]
	public void StoneChosenForASlotChangesTheAbilities()
	{
		// MaterialData values use the same number order AddMaterial takes. DemonPower0 1 opens two
		// slots, so the third slot's button is hidden.
		Home(("DemonPower0", 1), ("MaterialDataNum", 2), ("MaterialData0", "2,0,12,0,3,0,0,3"), ("MaterialData1", "5,13,8,0,1,0,0,2"), ("EpuipeMaterial_0", 1));
		Walk("Strong");
		Do("HomeControoler.OpenMaterialEquipeWindow true");
		Assert.Contains("炎上確率 +8%", Shown());
		Assert.False(home.materialEqipeWindow.materilaButton[2].activeSelf);
		// Choosing material 0 for slot 1 saves EpuipeMaterial_1 as 0. Its attack +12 % then joins
		// the fire chance already shown.
		Do("MaterialEquipeWindow/WeaponLevelUpWindow.MaterialChangeButton 1");
		Assert.Contains("Material0/Text: エピック Lv.3 血晶 攻撃力 +12%", Shown());
		Do("MaterialWindow.SelectMaterial 0");
		Assert.Equal(0, PlayerPrefs.GetInt("EpuipeMaterial_1"));
		Assert.Contains("materialKoukaText: 攻撃力 +12% 炎上確率 +8%", Shown());
		Assert.Contains("MaterialSlot1/Rearty: エピック", Shown());
	}

	[Fact]
	public void AbilityBoughtWithTicketOrSoulsElseRefused()
	{
		// The ticket pays for the first ability and leaves the 100 souls untouched. The second try
		// costs 200 at GatyaCount 1, so it is refused and changes nothing.
		Home(("ParkGatyaTcikets", 1), ("HaveSoul", 100));
		Walk("Strong");
		Do("HomeControoler.OpenGetSkillWindow");
		Do("YesNoButtonControoler.YesButton");
		Assert.Equal(0, PlayerPrefs.GetInt("ParkGatyaTcikets"));
		Assert.Contains("SkillName: " + PlayerData.SkillName[PlayerPrefs.GetInt("SkillData0")], Shown());
		Do("HomeControoler.CloseGatyaWindow");
		Do("HomeControoler.OpenGetSkillWindow");
		Do("YesNoButtonControoler.YesButton");
		Assert.Contains("ソウルが足りません", Shown());
		Assert.Equal(100, PlayerPrefs.GetInt("HaveSoul"));
		Assert.False(PlayerPrefs.HasKey("SkillData1"));
		Assert.Equal(1, PlayerPrefs.GetInt("GatyaCount"));
	}

	[Fact]
	public void AbilityRefusedWhileEverySlotIsFull()
	{
		// Fills SkillData0 up to haveMaxSkillNum − 1. With every slot full, the ticket must stay
		// unspent and GatyaCount stay 0.
		Home(Enumerable.Range(0, GlobalParam.haveMaxSkillNum).Select(i => ("SkillData" + i, (object)1)).Append(("ParkGatyaTcikets", 1)).ToArray());
		Walk("Strong");
		Do("HomeControoler.OpenGetSkillWindow");
		Do("YesNoButtonControoler.YesButton");
		Assert.Contains("所持枠がいっぱい", Shown());
		Assert.Equal(1, PlayerPrefs.GetInt("ParkGatyaTcikets"));
		Assert.Equal(0, PlayerPrefs.GetInt("GatyaCount"));
	}

	[Fact]
	public void AbilityEquippedInAUsableSlotAndTakenOff()
	{
		Home(("SkillData0", 3));
		Walk("Strong");
		Do("HomeControoler.OpenSkillSetWindow true");
		Do("SetSkillWindow.SelectSkill 0");
		// Slot 1 is not usable in this save, so it stays -1 while slot 0 takes ability 3. Tapping
		// slot 0 again clears it back to -1.
		Do("SetSkillWindow.SetSlot 1");
		Assert.Equal(-1, PlayerPrefs.GetInt("EquipeSkill_1"));
		Do("SetSkillWindow.SetSlot 0");
		Assert.Equal(3, PlayerPrefs.GetInt("EquipeSkill_0"));
		Assert.Contains("slotText0: ヘルフレイム", Shown());
		Do("SetSkillWindow.SetSlot 0");
		Assert.Equal(-1, PlayerPrefs.GetInt("EquipeSkill_0"));
		Do("HomeControoler.CloseSkillSetWindow");
		Assert.False(home.setSkillWindow.gameObject.activeSelf);
	}

	[Fact]
	public void AltarBuysWithBloodPointsElseRefusesAndGreysAtMax()
	{
		Home(("HaveDemonPower", 40), ("DemonPower1", 2));
		Walk("Strong");
		Do("HomeControoler.OpenDemonPowerWindow");
		Assert.False(home.demonsBonusWindow.plate[1].button.enabled);
		// Buying bonus 0 level 1 spends 30 of the 40 points. The 10 left are refused for the next
		// level, and the level stays 1.
		Do("DemonPlate0/DemonsBonusPlate.Button");
		Do("YesNoButtonControoler.YesButton");
		Assert.Equal(1, PlayerPrefs.GetInt("DemonPower0"));
		Assert.Equal(10, PlayerPrefs.GetInt("HaveDemonPower"));
		Assert.Contains("DemonPlate0/Level: 1/4", Shown());
		Do("DemonPlate0/DemonsBonusPlate.Button");
		Do("YesNoButtonControoler.YesButton");
		Assert.Contains("ブラッドポイントが足りません", Shown());
		Assert.Equal(1, PlayerPrefs.GetInt("DemonPower0"));
	}

	[Fact]
	public void MaxedAltarPlateIsSwitchedOffAndTakesNoTap()
	{
		Home(("HaveDemonPower", 9999), ("DemonPower0", 4));
		Walk("Strong");
		Do("HomeControoler.OpenDemonPowerWindow");
		Assert.Contains("button Canvas/DemonsBonusWindow/DemonPlate0/Button (off)", Shown());
		// Do returns a message instead of pressing a button that is switched off or hidden, so
		// neither tap changes the saved values.
		Assert.Equal("button Canvas/DemonsBonusWindow/DemonPlate0/Button is off", Do("DemonPlate0/DemonsBonusPlate.Button"));
		Assert.Equal("button Canvas/YesNo/Window/YesButton is hidden", Do("YesNoButtonControoler.YesButton"));
		Assert.Equal(4, PlayerPrefs.GetInt("DemonPower0"));
		Assert.Equal(9999, PlayerPrefs.GetInt("HaveDemonPower"));
	}

	/// <summary>
	/// Each row pairs a clear time with how many of the five dungeon plates open: the lower the
	/// time, the more plates.
	/// </summary>
	[Theory]
	[InlineData(87f, 1)]
	[InlineData(86f, 2)]
	[InlineData(76f, 3)]
	[InlineData(68f, 4)]
	[InlineData(60f, 5)]
	public void DungeonPlatesOpenByClearTime(float clearTime, int open)
	{
		Home(("clearTime", clearTime), ("NowStageNum", 1), ("NowStageAreaNum", 2));
		Walk("Dungeon");
		Do("HomeControoler.OpenDungeonSelectWindow");
		for (int i = 0; i < 5; i++) Assert.Equal(i < open, home.dungeonControoler.plate[i].button.enabled);
		Do("DungeonPlate0/DungeonPlate.GameStartButton");
		// Answering No closes the question and clears windowOpenFlg[0], so no window stays marked
		// open.
		Do("YesNoButtonControoler.NoButton");
		Assert.False(Find<YesNoButtonControoler>().window.activeSelf);
		Assert.False(GlobalParam.windowOpenFlg[0]);
	}

	[Fact]
	public void StartPlateMovesToMain()
	{
		// StartStageNum 1 shows plates up to index 1. Starting plate 1 sets stage 1, area 0 and
		// the move effect, and 3 s later Main has loaded.
		Home(("StartStageNum", 1));
		Walk("Dungeon");
		Do("HomeControoler.OpenDungeonSelectWindow");
		Assert.True(home.dungeonControoler.plate[1].gameObject.activeSelf);
		Assert.False(home.dungeonControoler.plate[2].gameObject.activeSelf);
		Do("DungeonPlate1/DungeonPlate.GameStartButton");
		Do("YesNoButtonControoler.YesButton");
		Assert.Equal(1, GlobalParam.stageNum);
		Assert.Equal(0, GlobalParam.stageAreaNum);
		Assert.True(home.areaMoveEff.activeSelf);
		Run(3);
		Assert.Equal("Main", Application.loadedLevelName);
	}

	[Fact]
	public void HelpPagesStayInTheirTopic()
	{
		Home();
		string log = "";
		// Log output is collected to catch the OpenURL line, then Host.Log is put back to
		// Console.WriteLine.
		Host.Log = s => log += s;
		Do("HomeControoler.OpenHelpWindow");
		// Topic 12 has two pages: back is hidden on the first page and next after one step.
		// CloseHelpWindow then returns to the topic list.
		Do("HelpButton12/HelpButton.Button");
		HelpControoler help = home.helpControoler;
		Assert.Equal("リザレクトについて", help.TitleLabel.text);
		Assert.False(help.backButton.activeSelf);
		Do("HelpList/HelpControoler.NextButton");
		Assert.False(help.nextButton.activeSelf);
		Assert.True(help.backButton.activeSelf);
		Do("HelpList/HelpControoler.CloseHelpWindow");
		Assert.True(help.helpListWindow.activeSelf);
		Assert.False(help.textWindow.activeSelf);
		Do("HelpControoler.PrivacyPolicyJump");
		Host.Log = Console.WriteLine;
		Assert.Contains("OpenURL: https://", log);
		// In English a topic pages through the English table's own rows.
		GlobalParam.langage = 1;
		try
		{
			Do("HelpButton1/HelpButton.Button");
			Assert.StartsWith("[Composure]", help.TextLabel.text);
			// In English, five Next taps lead from [Composure] to [Luck], the topic's last row,
			// where next is hidden.
			for (int i = 0; i < 5; i++) Do("HelpList/HelpControoler.NextButton");
			Assert.StartsWith("[Luck]", help.TextLabel.text);
			Assert.False(help.nextButton.activeSelf);
		}
		finally { GlobalParam.langage = 0; }
	}

	[Fact]
	public void WalkingShowsTheAreaButtonsOnArrivalAndShopBlocksMenus()
	{
		Home();
		Do("HomeControoler.GoStrongMenuButton");
		// Leaving the center hides its buttons at once. After 1.1 s the player stands at
		// playerPos[2] and the Strong buttons show.
		Assert.False(home.buttonGroop[0].activeSelf);
		Run(1.1f);
		Assert.Equal(home.playerPos[2], home.player.transform.position);
		Assert.True(home.buttonGroop[2].activeSelf);
		Do("HomeControoler.BackCenterButton");
		Run(1.1f);
		Assert.Equal(home.playerPos[0], home.player.transform.position);
		Assert.True(home.buttonGroop[0].activeSelf);
		Assert.Equal("Vampire_Idle", home.playerAnime.lastState);

		Do("HomeControoler.OpenShopWindow true");
		Do("HomeControoler.OpenHelpWindow");
		// While the shop is open, help does not open; once the shop closes, it does.
		Assert.False(home.helpControoler.gameObject.activeSelf);
		Do("HomeControoler.CloseShopWindow");
		Do("HomeControoler.OpenHelpWindow");
		Assert.True(home.helpControoler.gameObject.activeSelf);
	}
}

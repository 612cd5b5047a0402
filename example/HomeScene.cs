using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using static Kit;

/// <summary>
/// Home: the character walks between three areas; the menus open windows that start hidden.
/// </summary>
public static class HomeScene
{
	public static void Build()
	{
		SettingManerger setting = Kit.Setting();
		GameObject canvas = Kit.Obj("Canvas");

		HomeControoler home = setting.homeControoler = Kit.Add<HomeControoler>("Home");
		home.setting = setting;
		home.player = Kit.Obj("Player");
		home.player.AddComponent<SpriteRenderer>();
		home.playerAnime = home.player.AddComponent<Animator>();
		home.playerTween = home.player.AddComponent<TweenPosition>();
		home.playerPos = new[] { new Vector3(0, -1, 0), new Vector3(4, -1, 0), new Vector3(-4, -1, 0) };
		home.player.transform.position = home.playerPos[0];
		home.areaMoveEff = Kit.Obj("AreaMoveEff", null, false);
		home.areaMoveEff.AddComponent<DOTweenAnimation>();
		home.meinMenuButton = Kit.Obj("MainMenu", canvas);
		home.buttonGroop = new[] { Kit.Obj("CenterButtons", home.meinMenuButton), Kit.Obj("DungeonButtons", home.meinMenuButton, false), Kit.Obj("StrongButtons", home.meinMenuButton, false) };
		home.bage = new[] { Kit.Obj("TicketBage", home.meinMenuButton) };
		home.bageText = new[] { T("Num", home.bage[0]) };
		setting.backSeet = home.backSheet = Kit.Obj("BackSheet", canvas, false);

		GameObject login = home.loginBunasWindow = Kit.Obj("LoginBunasWindow", canvas, false);
		T("Title", login, "ログインボーナス");
		home.loginBunasTicketText = T("Ticket", login, "x 3");
		home.logionBunasSoulText = T("Soul", login);
		home.showAdMuviewButton = T("AdButton", login, "動画を見てもう一度もらう").gameObject;
		home.scialWindow = Kit.Add<ScialWindow>("ScialWindow", canvas, false);
		home.scialWindow.setting = setting;
		T("Text", home.scialWindow.gameObject, "ゲームを楽しんでいただけていますか？\nよろしければレビューをお願いします");

		MaterialWindow mw = Kit.Add<MaterialWindow>("MaterialWindow", canvas, false);
		mw.setting = setting;
		mw.titleText = T("Title", mw.gameObject);
		mw.plate = new GameObject[30];
		mw.plateImage = new Image[30];
		mw.plateText = new Text[30];
		for (int i = 0; i < 30; i++)
		{
			mw.plate[i] = Kit.Obj("Material" + i, mw.gameObject, false);
			mw.plateImage[i] = mw.plate[i].AddComponent<Image>();
			mw.plateText[i] = T("Text", mw.plate[i]);
		}
		GameObject levelUpNum = Host.Prefab("LevelUpNum");
		levelUpNum.AddComponent<Text>();
		levelUpNum.AddComponent<Rigidbody2D>();
		home.weaponLevelUpWindow = Weapon("WeaponLevelUpWindow", canvas, setting, mw, levelUpNum);
		home.materialEqipeWindow = Weapon("MaterialEquipeWindow", canvas, setting, mw, levelUpNum);

		home.skillWindow = Kit.Add<SkillWindow>("SkillWindow", canvas, false);
		home.setSkillWindow = Kit.Fill(Kit.Add<SetSkillWindow>("SetSkillWindow", canvas, false), ("skillText", GlobalParam.haveMaxSkillNum), ("slotText", 3));
		home.setSkillWindow.setting = setting;
		home.skillGatyaWindow = Kit.Add<SkillGatyaWindow>("SkillGatyaWindow", canvas, false);
		home.skillGatyaWindow.setting = setting;
		home.skillGatyaWindow.window = Kit.Obj("Window", home.skillGatyaWindow.gameObject, false);
		home.skillGatyaWindow.skillNameText = T("SkillName", home.skillGatyaWindow.window);
		home.settingWindow = Kit.Fill(Kit.Add<SettingWindow>("SettingWindow", canvas, false));
		home.settingWindow.setting = setting;
		home.settingWindow.bgmSlider.maxValue = home.settingWindow.seSlider.maxValue = 100;

		// The list window carries the HelpControoler: opening the list shows it, closing hides it.
		HelpControoler help = home.helpControoler = Kit.Add<HelpControoler>("HelpList", canvas, false);
		help.helpListWindow = help.gameObject;
		help.soundController = setting.soundController;
		help.textWindow = Kit.Obj("HelpText", canvas, false);
		help.TitleLabel = T("Title", help.textWindow);
		help.TextLabel = T("Text", help.textWindow);
		help.nextButton = Kit.Obj("Next", help.textWindow);
		help.backButton = Kit.Obj("Back", help.textWindow);
		help.titleLabel = new Text[13];
		for (int i = 0; i < 13; i++)
		{
			HelpButton b = Kit.Add<HelpButton>("HelpButton" + i, help.gameObject);
			b.helpID = i;
			b.helpControoler = help;
			help.titleLabel[i] = T("Label", b.gameObject);
		}

		home.dungeonControoler = DungeonWindow(setting, canvas);

		DemonsBonusWindow dw = home.demonsBonusWindow = Kit.Add<DemonsBonusWindow>("DemonsBonusWindow", canvas, false);
		dw.plate = new DemonsBonusPlate[9];
		for (int i = 0; i < 9; i++)
		{
			DemonsBonusPlate p = dw.plate[i] = Kit.Add<DemonsBonusPlate>("DemonPlate" + i, dw.gameObject);
			p.id = i;
			p.setting = setting;
			p.text = new[] { T("Name", p.gameObject), T("Text", p.gameObject), T("Cost", p.gameObject), T("Level", p.gameObject) };
			p.button = Kit.Add<Button>("Button", p.gameObject);
			p.button.gameObject.AddComponent<Image>();
			T("Label", p.button.gameObject, "強化する");
		}

		Dialogs(setting, canvas);
	}

	/// <summary>
	/// The weapon window and the stone window are the same script: each gets every part.
	/// </summary>
	static WeaponLevelUpWindow Weapon(string name, GameObject canvas, SettingManerger setting, MaterialWindow mw, GameObject levelUpNum)
	{
		WeaponLevelUpWindow w = Kit.Add<WeaponLevelUpWindow>(name, canvas, false);
		w.setting = setting;
		w.materialWindow = mw;
		w.canvas = canvas;
		w.levelUpNumObj = levelUpNum;
		w.levelUpObjPos = new[] { new Vector3(-100, 0, 0), new Vector3(100, 0, 0) };
		w.weponAtlas = Kit.Add<Atlas>("Atlas", w.gameObject);
		w.weponAtlas.sprite = Kit.Sprites(11 + ItemData.MagicItemNameJp.Length);
		w.materilaButton = new GameObject[5];
		w.materialSprite = new Image[5];
		w.materialShaineSprite = new Image[5];
		w.reartyText = new Text[5];
		w.materialNameText = new Text[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject slot = w.materilaButton[i] = Kit.Obj("MaterialSlot" + i, w.gameObject, false);
			w.materialSprite[i] = Kit.Add<Image>("Sprite", slot);
			w.materialShaineSprite[i] = Kit.Add<Image>("Shaine", slot);
			w.reartyText[i] = T("Rearty", slot);
			w.materialNameText[i] = T("Name", slot);
		}
		return Kit.Fill(w, ("text", 5), ("magicText", 5));
	}
}

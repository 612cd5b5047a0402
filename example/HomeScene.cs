/*
 * Builds the home screen as a test scene: a SettingManerger from Kit.Setting, a HomeControoler
 * that owns the walking player and three button groups, and the windows its menus open, most
 * created inactive under one canvas. Each button is wired through Kit.Button to the handler a tap
 * runs, so Commands can press it by Type.Method. Windows that overlay others are passed to
 * Host.Cover in build order, and Kit.Dialogs runs last so the question and tutorial sit over all
 * of them.
 */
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

		// The controller is stored on setting before Weapon runs, because both weapon windows wire
		// their close buttons to setting.homeControoler.
		HomeControoler home = setting.homeControoler = Kit.Add<HomeControoler>("Home");
		home.setting = setting;
		home.player = Kit.Obj("Player");
		home.player.AddComponent<SpriteRenderer>();
		home.playerAnime = home.player.AddComponent<Animator>();
		home.playerTween = home.player.AddComponent<TweenPosition>();
		// Three stand points four units apart on x; the player starts at the first, x 0.
		home.playerPos = new[] { new Vector3(0, -1, 0), new Vector3(4, -1, 0), new Vector3(-4, -1, 0) };
		home.player.transform.position = home.playerPos[0];
		home.areaMoveEff = Kit.Obj("AreaMoveEff", null, false);
		home.areaMoveEff.AddComponent<DOTweenAnimation>();
		home.meinMenuButton = Kit.Obj("MainMenu", canvas);
		// Only the first group, CenterButtons, starts active; while DungeonButtons and
		// StrongButtons stay off, Commands reports their buttons as hidden.
		home.buttonGroop = new[] { Kit.Obj("CenterButtons", home.meinMenuButton), Kit.Obj("DungeonButtons", home.meinMenuButton, false), Kit.Obj("StrongButtons", home.meinMenuButton, false) };
		// Each area's menus, as the tutorials and help place them: the dungeons in the dungeon area,
		// the strengthening (weapon, stones, abilities, altar) in the strong area, the rest at the centre.
		(int area, string name, string method, object arg)[] menus = {
			(0, "Dungeon", "GoDungeonMenuButton", null), (0, "Strong", "GoStrongMenuButton", null), (0, "Help", "OpenHelpWindow", null),
			(0, "Setting", "OpenSettingWindow", null), (0, "Shop", "OpenShopWindow", true), (0, "ShopClose", "CloseShopWindow", null),
			(1, "Back", "BackCenterButton", null), (1, "DungeonSelect", "OpenDungeonSelectWindow", null),
			(2, "Back", "BackCenterButton", null), (2, "Weapon", "OpenWeaponLevelWindow", true), (2, "Stone", "OpenMaterialEquipeWindow", true),
			(2, "Ability", "OpenSkillSetWindow", true), (2, "GetAbility", "OpenGetSkillWindow", null), (2, "Altar", "OpenDemonPowerWindow", null) };
		// Each entry becomes a button named with a Button suffix inside its area's group, e.g. (2,
		// "Weapon", ...) makes WeaponButton under StrongButtons, calling OpenWeaponLevelWindow
		// with true; two BackButton objects exist, in groups 1 and 2, and both call
		// BackCenterButton.
		foreach (var m in menus) Kit.Button(Kit.Obj(m.name + "Button", home.buttonGroop[m.area]), home, m.method, m.arg);
		home.bage = new[] { Kit.Obj("TicketBage", home.meinMenuButton) };
		home.bageText = new[] { T("Num", home.bage[0]) };
		// One inactive sheet serves as both setting.backSeet and home.backSheet; Host.Cover places
		// it over the menus built before it, and Commands refuses a control it covers.
		setting.backSeet = home.backSheet = Kit.Obj("BackSheet", canvas, false);
		Host.Cover(home.backSheet);

		GameObject login = home.loginBunasWindow = Kit.Obj("LoginBunasWindow", canvas, false);
		T("Title", login, "ログインボーナス");
		home.loginBunasTicketText = T("Ticket", login, "x 3");
		home.logionBunasSoulText = T("Soul", login);
		home.showAdMuviewButton = Kit.Button(T("AdButton", login, "動画を見てもう一度もらう").gameObject, home, "ShowAdButton_Login").gameObject;
		Kit.Button(Kit.Obj("CloseButton", login), home, "CloseLogionButton");
		Host.Cover(login);
		home.scialWindow = Kit.Add<ScialWindow>("ScialWindow", canvas, false);
		home.scialWindow.setting = setting;
		T("Text", home.scialWindow.gameObject, "ゲームを楽しんでいただけていますか？\nよろしければレビューをお願いします");
		Kit.Button(Kit.Obj("ReviewButton", home.scialWindow.gameObject), home.scialWindow, "ReviewButton");
		Kit.Button(Kit.Obj("CloseButton", home.scialWindow.gameObject), home.scialWindow, "CloseButton");
		Host.Cover(home.scialWindow.gameObject);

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
			// Each plate passes its index to SelectMaterial; the plate already has an Image, so
			// Kit.Button adds none.
			Kit.Button(mw.plate[i], mw, "SelectMaterial", i);
		}
		// The take-off button calls the same handler with -1, an index no plate has.
		Kit.Button(Kit.Obj("TakeOffButton", mw.gameObject), mw, "SelectMaterial", -1);
		Kit.Button(Kit.Obj("CloseButton", mw.gameObject), mw, "CloseButton");
		GameObject levelUpNum = Host.Prefab("LevelUpNum");
		levelUpNum.AddComponent<Text>();
		levelUpNum.AddComponent<Rigidbody2D>();
		home.weaponLevelUpWindow = Weapon("WeaponLevelUpWindow", canvas, setting, mw, levelUpNum, "CloseLevelWeaponLevelWindow");
		home.materialEqipeWindow = Weapon("MaterialEquipeWindow", canvas, setting, mw, levelUpNum, "CloseMaterialEquipeWindow");

		home.skillWindow = Kit.Add<SkillWindow>("SkillWindow", canvas, false);
		// Fill runs before the loops, creating GlobalParam.haveMaxSkillNum skill texts and three
		// slot texts, so the loops below have objects to wire.
		home.setSkillWindow = Kit.Fill(Kit.Add<SetSkillWindow>("SetSkillWindow", canvas, false), ("skillText", GlobalParam.haveMaxSkillNum), ("slotText", 3));
		home.setSkillWindow.setting = setting;
		// A skill text's index goes to SelectSkill and a slot's index to SetSlot, e.g. the third
		// slot calls SetSlot(2).
		for (int i = 0; i < GlobalParam.haveMaxSkillNum; i++) Kit.Button(home.setSkillWindow.skillText[i].gameObject, home.setSkillWindow, "SelectSkill", i);
		for (int i = 0; i < 3; i++) Kit.Button(home.setSkillWindow.slotText[i].gameObject, home.setSkillWindow, "SetSlot", i);
		Kit.Button(Kit.Obj("CloseButton", home.setSkillWindow.gameObject), home, "CloseSkillSetWindow");
		home.skillGatyaWindow = Kit.Add<SkillGatyaWindow>("SkillGatyaWindow", canvas, false);
		home.skillGatyaWindow.setting = setting;
		// The gatya window's name text and close button sit in an inactive Window child, so the
		// close stays hidden while that child is off.
		home.skillGatyaWindow.window = Kit.Obj("Window", home.skillGatyaWindow.gameObject, false);
		home.skillGatyaWindow.skillNameText = T("SkillName", home.skillGatyaWindow.window);
		Kit.Button(Kit.Obj("CloseButton", home.skillGatyaWindow.window), home, "CloseGatyaWindow");
		// With no lengths, Fill leaves array fields empty but creates each empty plain field,
		// including bgmSlider and seSlider used next.
		home.settingWindow = Kit.Fill(Kit.Add<SettingWindow>("SettingWindow", canvas, false));
		home.settingWindow.setting = setting;
		// With max 100 and the default minimum 0, a command such as SettingWindow.ChangeBGMVol 150
		// sets the slider to 100 and passes 100 to the handler.
		home.settingWindow.bgmSlider.maxValue = home.settingWindow.seSlider.maxValue = 100;
		Host.Wire(home.settingWindow.bgmSlider, home.settingWindow, "ChangeBGMVol");
		Host.Wire(home.settingWindow.seSlider, home.settingWindow, "ChangeSEVol");
		Kit.Button(Kit.Obj("ButtonSettingButton", home.settingWindow.gameObject), home.settingWindow, "ButtonSettingButton");
		Kit.Button(Kit.Obj("CloseButton", home.settingWindow.gameObject), home, "CloseSettingWindow");

		// The list window carries the HelpControoler: opening the list shows it, closing hides it.
		HelpControoler help = home.helpControoler = Kit.Add<HelpControoler>("HelpList", canvas, false);
		help.helpListWindow = help.gameObject;
		help.soundController = setting.soundController;
		help.textWindow = Kit.Obj("HelpText", canvas, false);
		help.TitleLabel = T("Title", help.textWindow);
		help.TextLabel = T("Text", help.textWindow);
		help.nextButton = Kit.Button(Kit.Obj("Next", help.textWindow), help, "NextButton").gameObject;
		help.backButton = Kit.Button(Kit.Obj("Back", help.textWindow), help, "BackButton").gameObject;
		// Two CloseButton objects: the text window's calls HelpControoler.CloseHelpWindow, the
		// list's calls HomeControoler.CloseHelpWindow, so a command names the type to pick one.
		Kit.Button(Kit.Obj("CloseButton", help.textWindow), help, "CloseHelpWindow");
		Kit.Button(Kit.Obj("CloseButton", help.gameObject), home, "CloseHelpWindow");
		Kit.Button(Kit.Obj("PrivacyPolicyButton", help.gameObject), help, "PrivacyPolicyJump");
		help.titleLabel = new Text[13];
		for (int i = 0; i < 13; i++)
		{
			// Thirteen entries, each with helpID equal to its index and its label at
			// titleLabel[helpID]; the entry object has no Graphic, so Kit.Button gives it an
			// Image.
			HelpButton b = Kit.Add<HelpButton>("HelpButton" + i, help.gameObject);
			b.helpID = i;
			b.helpControoler = help;
			help.titleLabel[i] = T("Label", b.gameObject);
			Kit.Button(b.gameObject, b, "Button");
		}

		home.dungeonControoler = DungeonWindow(setting, canvas, home, "CloseDungeonSelectWindow");

		DemonsBonusWindow dw = home.demonsBonusWindow = Kit.Add<DemonsBonusWindow>("DemonsBonusWindow", canvas, false);
		dw.plate = new DemonsBonusPlate[9];
		for (int i = 0; i < 9; i++)
		{
			// Nine plates with ids 0 to 8; each plate's own Button method handles its inner
			// button, and text holds name, text, cost and level in that order.
			DemonsBonusPlate p = dw.plate[i] = Kit.Add<DemonsBonusPlate>("DemonPlate" + i, dw.gameObject);
			p.id = i;
			p.setting = setting;
			p.text = new[] { T("Name", p.gameObject), T("Text", p.gameObject), T("Cost", p.gameObject), T("Level", p.gameObject) };
			p.button = Kit.Button(Kit.Obj("Button", p.gameObject), p, "Button");
			T("Label", p.button.gameObject, "強化する");
		}
		Kit.Button(Kit.Obj("CloseButton", dw.gameObject), home, "CloseDemonsPowerWindow");

		Dialogs(setting, canvas);
	}

	/// <summary>
	/// The weapon window and the stone window are the same script: each gets every part, the level-up
	/// buttons shown in the weapon window only; close is the HomeControoler handler of its close button.
	/// </summary>
	static WeaponLevelUpWindow Weapon(string name, GameObject canvas, SettingManerger setting, MaterialWindow mw, GameObject levelUpNum, string close)
	{
		WeaponLevelUpWindow w = Kit.Add<WeaponLevelUpWindow>(name, canvas, false);
		w.setting = setting;
		w.materialWindow = mw;
		w.canvas = canvas;
		w.levelUpNumObj = levelUpNum;
		w.levelUpObjPos = new[] { new Vector3(-100, 0, 0), new Vector3(100, 0, 0) };
		// This flag is true only for the weapon window's close handler and becomes the active
		// state of both level-up buttons, so the stone window has them inactive.
		bool weapon = close == "CloseLevelWeaponLevelWindow";
		w.levelUpButton = Kit.Button(Kit.Obj("levelUpButton", w.gameObject, weapon), w, "LevelUpButton");
		w.magicLevelUpButton = Kit.Button(Kit.Obj("magicLevelUpButton", w.gameObject, weapon), w, "MagicLevelUpButton");
		Kit.Button(Kit.Obj("CloseButton", w.gameObject), setting.homeControoler, close);
		w.weponAtlas = Kit.Add<Atlas>("Atlas", w.gameObject);
		// The atlas holds 11 sprites plus one per MagicItemNameJp entry; with four entries it
		// would hold 15.
		w.weponAtlas.sprite = Kit.Sprites(11 + ItemData.MagicItemNameJp.Length);
		w.materilaButton = new GameObject[5];
		w.materialSprite = new Image[5];
		w.materialShaineSprite = new Image[5];
		w.reartyText = new Text[5];
		w.materialNameText = new Text[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject slot = w.materilaButton[i] = Kit.Obj("MaterialSlot" + i, w.gameObject, false);
			// The slot has no Graphic when wired, so Kit.Button adds an Image to it; each slot
			// passes its index, 0 to 4, and its Sprite and Shaine images are separate children.
			Kit.Button(slot, w, "MaterialChangeButton", i);
			w.materialSprite[i] = Kit.Add<Image>("Sprite", slot);
			w.materialShaineSprite[i] = Kit.Add<Image>("Shaine", slot);
			w.reartyText[i] = T("Rearty", slot);
			w.materialNameText[i] = T("Name", slot);
		}
		// Fill last: the fields set above are skipped, and text and magicText get five elements
		// each.
		return Kit.Fill(w, ("text", 5), ("magicText", 5));
	}
}

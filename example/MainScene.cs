/*
 * Builds a run's test scene around one SettingManerger: the player with its colliders and skill
 * prefabs, an object pool, the battle view, a GameControoler with the on-screen buttons, the
 * end-of-run windows and the floor builder with a camera and scenery. Windows that lie over the
 * battle are passed to Host.Cover in build order, each above what came before.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using static Kit;

/// <summary>
/// Main: a run. The player, the floor builder, the battle screen and the windows of a run's end.
/// </summary>
public static class MainScene
{
	public static void Build()
	{
		SettingManerger setting = Kit.Setting();
		GameObject canvas = Kit.Obj("Canvas");
		setting.damageCanvas = Kit.Obj("DamageCanvas");
		setting.blackFeed = Kit.Obj("BlackFeed", canvas, false);
		setting.blackFeed.AddComponent<DOTweenAnimation>();

		// The player stands on the second default floor; its ground checker is at its feet.
		PlayerScript player = setting.playerScript = Kit.Add<PlayerScript>("Player");
		player.setting = setting;
		player.tag = "Player";
		setting.playerObj = player.transform;
		player.transform.position = new Vector3(-1.25f, -0.7f, 0);
		player.gameObject.AddComponent<Rigidbody2D>();
		player.gameObject.AddComponent<Animator>();
		player.gameObject.AddComponent<SpriteRenderer>();
		BoxCollider2D body = player.gameObject.AddComponent<BoxCollider2D>();
		// The body box is 0.4 tall with offset 0.2, so it spans local y 0 to 0.4 and its bottom
		// edge is at the transform's position, the player's feet.
		body.size = new Vector2(0.2f, 0.4f);
		body.offset = new Vector2(0, 0.2f);
		// Box puts the checker at local zero, so its 0.1-tall box covers y -0.05 to 0.05 around
		// those feet.
		player.isGroundCheker = Box("GroundCheker", player.gameObject, "Untagged", new Vector2(0.2f, 0.1f)).AddComponent<IsGroundCheker>();
		player.isGroundCheker.gameObject.layer = LayerMask.NameToLayer("GroundCheker");
		player.attackCollider = new Collider2D[2];
		for (int i = 0; i < 2; i++) player.attackCollider[i] = Box("Attack" + i, player.gameObject, "playerAttack", new Vector2(0.5f, 0.4f), false).GetComponent<Collider2D>();
		// The same 0.2 offset gives both inactive attack boxes the body's vertical span.
		foreach (Collider2D c in player.attackCollider) c.offset = new Vector2(0, 0.2f);
		// One skill prefab per row of PlayerData.SkillDatas, counted by its first dimension, each
		// with a trigger box.
		player.skillObj = new GameObject[PlayerData.SkillDatas.GetLength(0)];
		for (int i = 0; i < player.skillObj.Length; i++)
		{
			player.skillObj[i] = Host.Prefab("Skill" + i);
			player.skillObj[i].AddComponent<SkillObj>();
			player.skillObj[i].AddComponent<BoxCollider2D>().isTrigger = true;
		}

		ObjectPool pool = setting.Pool = Kit.Add<ObjectPool>("Pool");
		string[] pooled = { "DamageText", "HitEff", "HPBar", "Soul", "ShotBreakEff", "SkillHitEff" };
		pool.prefab = new GameObject[pooled.Length];
		for (int i = 0; i < pooled.Length; i++) pool.prefab[i] = Host.Prefab(pooled[i]);
		// Components go on by index, so the order of pooled matters: 0 DamageText gets Text and
		// Rigidbody2D, 2 HPBar a Slider, 3 Soul SoulScript and Rigidbody2D; 1, 4 and 5 stay bare.
		pool.prefab[0].AddComponent<Text>();
		pool.prefab[0].AddComponent<Rigidbody2D>();
		pool.prefab[2].AddComponent<Slider>();
		pool.prefab[3].AddComponent<SoulScript>();
		pool.prefab[3].AddComponent<Rigidbody2D>();
		setting.paryEff = Host.Prefab("ParyEff");
		setting.dropMaterial = Host.Prefab("DropMaterial");
		setting.dropMaterial.AddComponent<DropMaterial>();
		setting.dropMaterial.AddComponent<BoxCollider2D>().isTrigger = true;

		BattleViwe bv = setting.battleViwe = Kit.Add<BattleViwe>("BattleViwe", canvas);
		bv.setting = setting;
		bv.totalGameTimeText = T("TotalTime", bv.gameObject);
		bv.distanceText = T("Time", bv.gameObject);
		bv.soulText = T("Soul", bv.gameObject);
		bv.gameText = T("GameText", bv.gameObject, "", false);
		bv.areaMoveEff = Kit.Obj("AreaMoveEff", null, false);
		bv.areaMoveEff.AddComponent<DOTweenAnimation>();

		GameControoler gc = setting.gameControoler = Kit.Add<GameControoler>("GameControoler");
		gc.setting = setting;
		// The battle buttons: 0-3 the player's (a move button's press and release), 4 holds the ability buttons 5.
		string[] buttons = { "LeftButton", "RightButton", "JumpButton", "AttackButton", "SkillButtons" };
		string[] calls = { "LeftButtonDown", "RightButtonDown", "JumpButton", "AttackButton" };
		// Six slots: the loop fills 0 to 4 at x -300, -150, 0, 150 and 300 on y -200, the places
		// ButtonSettingScene gives its five buttons; slot 5 is the Skills holder under slot 4.
		gc.Button = new GameObject[6];
		for (int i = 0; i < 5; i++)
		{
			gc.Button[i] = Kit.Obj(buttons[i], canvas);
			gc.Button[i].transform.position = new Vector3(-300 + i * 150, -200, 0);
			if (i < 4) Kit.Button(gc.Button[i], player, calls[i]);
			// Kit.Button reuses a present Button and adds another call, so Left and Right each
			// carry a press handler and MoveButtonUp, both listed by Commands.Shown.
			if (i < 2) Kit.Button(gc.Button[i], player, "MoveButtonUp");
		}
		gc.Button[5] = Kit.Obj("Skills", gc.Button[4]);
		for (int i = 0; i < 3; i++) Kit.Button(Kit.Obj("Skill" + i, gc.Button[5]), player, "SkillButton", i);
		// Built before the back sheet, so the stop button is among the controls the sheet covers.
		Kit.Button(Kit.Obj("StopButton", canvas), gc, "StopButton");
		// Drawn over the battle buttons: the back sheet, then the windows of a run's end, each covering what is under it.
		Host.Cover(setting.backSeet = Kit.Obj("BackSeet", canvas, false));

		GameOverWindow go = gc.gameOverWindow = Kit.Add<GameOverWindow>("GameOverWindow", canvas, false);
		go.gameControooler = gc;
		go.text = new[] { T("Stage", go.gameObject, "", false), T("Time", go.gameObject, "", false), T("Point", go.gameObject, "", false) };
		go.hintText = T("Hint", go.gameObject);
		go.retryWindow = Kit.Obj("RetryWindow", canvas, false);
		go.retryButton = Kit.Button(Kit.Obj("RetryButton", go.retryWindow), go, "RetryButton").gameObject;
		go.resultButtonText = new[] { T("SoulCost", go.retryButton, "", false), T("RetryNum", go.retryButton, "", false) };
		// This handler is on setting.aDController, not on the game-over window.
		go.adMoviewButton = Kit.Button(Kit.Obj("AdMoviewButton", go.retryWindow), setting.aDController, "ShowAdMoviewButton").gameObject;
		T("Label", go.adMoviewButton, "動画を見てリザレクト");
		Kit.Button(Kit.Obj("CloseButton", go.retryWindow), go, "CloseRetryWindow");
		Kit.Button(Kit.Obj("GameendButton", go.gameObject), go, "GameendButton");
		Host.Cover(go.gameObject);
		// The retry window is covered after the game-over window, so it lies over it.
		Host.Cover(go.retryWindow);
		gc.rezarectEff = Kit.Obj("RezarectEff", null, false);

		MaterialWindow mw = gc.materialWindow = Kit.Add<MaterialWindow>("MaterialWindow", canvas, false);
		mw.setting = setting;
		mw.titleText = T("Title", mw.gameObject);
		// These ten plates are not wired as buttons; the window has only its close button.
		mw.plate = new GameObject[10];
		mw.plateImage = new Image[10];
		mw.plateText = new Text[10];
		for (int i = 0; i < 10; i++)
		{
			mw.plate[i] = Kit.Obj("Material" + i, mw.gameObject, false);
			mw.plateImage[i] = mw.plate[i].AddComponent<Image>();
			mw.plateText[i] = T("Text", mw.plate[i]);
		}
		Kit.Button(Kit.Obj("CloseButton", mw.gameObject), mw, "CloseButton");
		Host.Cover(mw.gameObject);

		gc.gameClearObj = Kit.Obj("GameClear", canvas, false);
		gc.nextStageButton = Kit.Button(Kit.Obj("NextStageButton", gc.gameClearObj), gc, "NextStargeButton").gameObject;
		T("Label", gc.nextStageButton, "次のエリアへ");
		T("Label", Kit.Button(Kit.Obj("BackHomeButton", gc.gameClearObj), gc, "BackHomeButton").gameObject, "拠点に戻る");
		StageClearWindow sc = gc.stageClearWindow = Kit.Add<StageClearWindow>("StageClearWindow", canvas, false);
		sc.setting = setting;
		sc.timeText = T("Time", sc.gameObject);
		sc.rewardText = new Text[5];
		for (int i = 0; i < 5; i++) sc.rewardText[i] = T("Reward" + i, sc.gameObject);
		sc.pointText = T("Point", sc.gameObject);
		Kit.Button(Kit.Obj("CloseButton", sc.gameObject), sc, "CloseButton");
		Host.Cover(gc.gameClearObj);
		// The stage clear window is covered after GameClear, so it lies above it.
		Host.Cover(sc.gameObject);

		gc.dungeonControoler = DungeonWindow(setting, canvas, gc, "CloseDungeonWindow");

		gc.yesNoButtonControoler = Dialogs(setting, canvas);

		FloorBuilder fb = setting.floorBuilder = Kit.Add<FloorBuilder>("FloorBuilder");
		fb.setting = setting;
		// The camera follows the player; the "wall" at its left edge moves the scenery pieces on.
		fb.mainCamera = Kit.Obj("MainCamera", player.gameObject).transform;
		Box("Wall", fb.mainCamera.gameObject, "wall", new Vector2(0.2f, 2)).transform.localPosition = new Vector3(-3, 0, 0);
		for (int i = 0; i < 2; i++)
		{
			FloorMove piece = Box("Scenery" + i, null, "Untagged", new Vector2(4, 2)).AddComponent<FloorMove>();
			piece.transform.position = new Vector3(i * 4, 0, 0);
			// moveX 8 is the width of both 4-wide pieces, so a piece at x 0 shifted by it lands at
			// 8, right after the piece at 4.
			piece.moveX = 8;
		}
		fb.floorMargin = 2.5f;
		fb.yPos = -0.8f;
		fb.Xpos = 1.25f;
	}

	/// <summary>
	/// A trigger box with a tag (ground checkers, attacks, the goal).
	/// </summary>
	public static GameObject Box(string name, GameObject parent, string tag, Vector2 size, bool active = true)
	{
		GameObject g = Kit.Obj(name, parent, active);
		// Placed at the parent's origin, or the world origin without a parent; callers may move it
		// afterwards.
		g.transform.localPosition = Vector3.zero;
		g.tag = tag;
		BoxCollider2D b = g.AddComponent<BoxCollider2D>();
		b.size = size;
		// Every box is a trigger, so it reports overlaps without pushing bodies.
		b.isTrigger = true;
		return g;
	}
}

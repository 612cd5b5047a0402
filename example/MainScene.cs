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
		setting.backSeet = Kit.Obj("BackSeet", canvas, false);
		setting.blackFeed = Kit.Obj("BlackFeed", canvas, false);
		setting.blackFeed.AddComponent<DOTweenAnimation>();

		// The player stands on the second default floor; its ground checker is at its feet.
		PlayerScript player = setting.playerScript = Kit.Add<PlayerScript>("Player");
		player.setting = setting;
		player.tag = "Player";
		setting.playerObj = player.transform;
		player.transform.position = new Vector3(0, -0.7f, 0);
		player.gameObject.AddComponent<Rigidbody2D>();
		player.gameObject.AddComponent<Animator>();
		player.gameObject.AddComponent<SpriteRenderer>();
		player.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.4f);
		player.isGroundCheker = Box("GroundCheker", player.gameObject, "Untagged", new Vector2(0.2f, 0.1f)).AddComponent<IsGroundCheker>();
		player.attackCollider = new Collider2D[2];
		for (int i = 0; i < 2; i++) player.attackCollider[i] = Box("Attack" + i, player.gameObject, "playerAttack", new Vector2(0.5f, 0.4f), false).GetComponent<Collider2D>();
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
		string[] buttons = { "LeftButton", "RightButton", "JumpButton", "AttackButton", "SkillButtons" };
		gc.Button = new GameObject[6];
		for (int i = 0; i < 5; i++)
		{
			gc.Button[i] = Kit.Add<Button>(buttons[i], canvas).gameObject;
			gc.Button[i].transform.position = new Vector3(-300 + i * 150, -200, 0);
		}
		gc.Button[5] = Kit.Obj("Skills", gc.Button[4]);
		for (int i = 0; i < 3; i++) Kit.Add<Button>("Skill" + i, gc.Button[5]);
		Kit.Add<Button>("StopButton", canvas);

		GameOverWindow go = gc.gameOverWindow = Kit.Add<GameOverWindow>("GameOverWindow", canvas, false);
		go.gameControooler = gc;
		go.text = new[] { T("Stage", go.gameObject, "", false), T("Time", go.gameObject, "", false), T("Point", go.gameObject, "", false) };
		go.hintText = T("Hint", go.gameObject);
		go.retryWindow = Kit.Obj("RetryWindow", canvas, false);
		go.retryButton = Kit.Add<Button>("RetryButton", go.retryWindow).gameObject;
		go.resultButtonText = new[] { T("SoulCost", go.retryButton, "", false), T("RetryNum", go.retryButton, "", false) };
		go.adMoviewButton = Kit.Add<Button>("AdMoviewButton", go.retryWindow).gameObject;
		T("Label", go.adMoviewButton, "動画を見てリザレクト");
		gc.rezarectEff = Kit.Obj("RezarectEff", null, false);

		MaterialWindow mw = gc.materialWindow = Kit.Add<MaterialWindow>("MaterialWindow", canvas, false);
		mw.setting = setting;
		mw.titleText = T("Title", mw.gameObject);
		mw.plate = new GameObject[10];
		mw.plateImage = new Image[10];
		mw.plateText = new Text[10];
		for (int i = 0; i < 10; i++)
		{
			mw.plate[i] = Kit.Obj("Material" + i, mw.gameObject, false);
			mw.plateImage[i] = mw.plate[i].AddComponent<Image>();
			mw.plateText[i] = T("Text", mw.plate[i]);
		}

		gc.gameClearObj = Kit.Obj("GameClear", canvas, false);
		gc.nextStageButton = Kit.Add<Button>("NextStageButton", gc.gameClearObj).gameObject;
		T("Label", gc.nextStageButton, "次のエリアへ");
		T("Label", Kit.Add<Button>("BackHomeButton", gc.gameClearObj).gameObject, "拠点に戻る");
		StageClearWindow sc = gc.stageClearWindow = Kit.Add<StageClearWindow>("StageClearWindow", canvas, false);
		sc.setting = setting;
		sc.timeText = T("Time", sc.gameObject);
		sc.rewardText = new Text[5];
		for (int i = 0; i < 5; i++) sc.rewardText[i] = T("Reward" + i, sc.gameObject);
		sc.pointText = T("Point", sc.gameObject);

		gc.dungeonControoler = DungeonWindow(setting, canvas);

		gc.yesNoButtonControoler = Dialogs(setting, canvas);

		FloorBuilder fb = setting.floorBuilder = Kit.Add<FloorBuilder>("FloorBuilder");
		fb.setting = setting;
		fb.mainCamera = Kit.Obj("MainCamera").transform;
		fb.floorMargin = 2.5f;
		fb.yPos = -0.8f;
		fb.Xpos = 2.5f;
	}

	/// <summary>
	/// A trigger box with a tag (ground checkers, attacks, the goal).
	/// </summary>
	public static GameObject Box(string name, GameObject parent, string tag, Vector2 size, bool active = true)
	{
		GameObject g = Kit.Obj(name, parent, active);
		g.transform.localPosition = Vector3.zero;
		g.tag = tag;
		BoxCollider2D b = g.AddComponent<BoxCollider2D>();
		b.size = size;
		b.isTrigger = true;
		return g;
	}
}

using UnityEngine;
using UnityHost;

/// <summary>
/// Blank placeholders for every prefab FloorBuilder loads from Resources: floors (each a ground
/// box with ObjGrupe, most with an ordinary enemy, tier-1 floors with a hole), goal floors with their "Goal" trigger and boss,
/// backgrounds and stage objects, for stages 0-3. A floor's ground top is 0.1 above its place.
/// </summary>
public static class StageResources
{
	static GameObject shot;

	public static void Register()
	{
		shot = Host.Prefab("EnemyShot");
		shot.tag = "EnemyShot";
		shot.AddComponent<EnemyShot>();
		shot.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
		shot.AddComponent<CircleCollider2D>().isTrigger = true;
		shot.AddComponent<SpriteRenderer>();
		for (int s = 0; s < GameData.StageDatas.GetLength(0); s++)
		{
			Host.AddResource("StageObj/DefaltFloor_" + s, Floor("DefaltFloor_" + s, -1));
			// GetBossNum: 0 no boss, 1 the mid-boss, 2 area 9's boss, 3 area 10's last boss (43)
			for (int b = 0; b < 4; b++)
			{
				GameObject goal = Floor("GoalFloor_" + s + "_" + b, b == 0 ? -1 : b == 3 ? 43 : s * 13 + 12);
				MainScene.Box("Goal", goal, "Goal", new Vector2(0.5f, 2f)).transform.localPosition = new Vector3(1.1f, 0.5f, 0);
				// area 10's goal floor stands 1.35 further on; its ground reaches back to the floor before it
				if (b == 3) Ground(goal, -1.925f, 1.35f);
				Host.AddResource("StageObj/GoalFloor_" + s + "_" + b, goal);
			}
			for (int k = 0; k < 2; k++)
			{
				GameObject bg = Host.Prefab("BackBround" + s + "_" + k);
				for (int n = 0; n < 2; n++) Kit.Add<BackgroundController>("Layer" + n, bg);
				Host.AddResource("StageObj/BackGround/BackBround" + s + "_" + k, bg);
			}
			if (GameData.StageDatas[s, 6] == 1) Host.AddResource("StageObj/StageObj/StageObj_" + s, Host.Prefab("StageObj_" + s));
			for (int i = 0; i < 6; i++)
				for (int e = 0; e < GameData.StageDatas[s, i]; e++)
				{
					// ordinary enemies only: a boss (column 0 of -1) gives way to the next one
					int enemy = s * 13 + (i * 2 + e) % 12;
					if (EnemyData.EnemyDatas[enemy, 0] == -1) enemy++;
					Host.AddResource("StageObj/Level" + i + "/Stage" + s + "/Ground" + s + "_" + i + "_" + e, Floor("Ground" + s + "_" + i + "_" + e, i == 0 && e == 1 ? -1 : enemy, i == 1));
				}
		}
	}

	static GameObject Floor(string name, int enemy, bool hole = false)
	{
		GameObject f = Host.Prefab(name);
		f.AddComponent<ObjGrupe>();
		if (!hole) Ground(f, 0, 2.5f);
		else
		{
			// a gap in the middle with the fall trigger under it
			Ground(f, -0.75f, 1);
			Ground(f, 0.75f, 1);
			MainScene.Box("Hole", f, "Untagged", new Vector2(1.1f, 0.2f)).AddComponent<FoolDownBlock>().transform.localPosition = new Vector3(0, -0.2f, 0);
		}
		if (enemy >= 0) Enemy(enemy, f).transform.localPosition = new Vector3(0.6f, 0.15f, 0);
		return f;
	}

	static void Ground(GameObject f, float x, float width)
	{
		GameObject g = MainScene.Box("Ground", f, "Ground", new Vector2(width, 0.2f));
		g.transform.localPosition = new Vector3(x, 0, 0);
		g.GetComponent<BoxCollider2D>().isTrigger = false;
		g.layer = LayerMask.NameToLayer("Ground");
	}

	/// <summary>
	/// An enemy of that id (a prefab part under parent, or a prefab of its own); flyers are
	/// kinematic.
	/// </summary>
	public static GameObject Enemy(int id, GameObject parent = null)
	{
		GameObject e = parent == null ? Host.Prefab("Enemy" + id) : Kit.Obj("Enemy" + id, parent);
		e.tag = "Enemy";
		EnemyScript es = e.AddComponent<EnemyScript>();
		es.enemyID = id;
		int move = EnemyData.EnemyDatas[id, 9];
		e.AddComponent<Rigidbody2D>().bodyType = move == 7 || move == 8 ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
		e.AddComponent<Animator>();
		e.AddComponent<SpriteRenderer>();
		CapsuleCollider2D body = e.AddComponent<CapsuleCollider2D>();
		body.size = new Vector2(0.3f, 0.4f);
		body.offset = new Vector2(0, 0.2f);
		es.HPBarPoint = Kit.Obj("HPBarPoint", e).transform;
		es.HPBarPoint.localPosition = new Vector3(0, 0.5f, 0);
		es.SpornPoint = Kit.Obj("SpornPoint", e).transform;
		es.attackCollider = MainScene.Box("Attack", e, "EnemyAttack", new Vector2(0.3f, 0.3f), false);
		es.attackCollider.transform.localPosition = new Vector3(-0.25f, 0.2f, 0);
		es.isGroundCheker = MainScene.Box("GroundCheker", e, "Untagged", new Vector2(0.2f, 0.1f)).AddComponent<IsGroundCheker>();
		// the feet: a solid box on the ground checkers' layer that keeps it on the floor while its capsule is off
		GameObject foot = MainScene.Box("Foot", e, "Untagged", new Vector2(0.2f, 0.1f));
		foot.GetComponent<BoxCollider2D>().isTrigger = false;
		foot.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0.05f);
		foot.layer = es.isGroundCheker.gameObject.layer = LayerMask.NameToLayer("GroundCheker");
		es.enemyShotObj = shot;
		return e;
	}
}

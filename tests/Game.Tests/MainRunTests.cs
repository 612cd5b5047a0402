/*
 * Tests a run in Main from start to goal: moving, jumping, attacks, abilities, enemy patterns,
 * shots, damage rules, falls and the goal trigger. MainTest holds the shared setup. Play builds a
 * fresh save, loads Main with a fixed seed, keeps the SettingManerger and PlayerScript in set and
 * pl, and by default removes the scene's enemies. Spawn and Shot then place enemies and shots
 * relative to the player, and Strike measures one hit's damage. Tests drive the run with Do and
 * Run and read GlobalParam, PlayerPrefs and shown text.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// A run in Main played into the GAME step, from a save that has seen tutorial 1; no random criticals.
/// Unless a whole run is played, the floors' own enemies go, so each case meets only its own.
/// </summary>
public abstract class MainTest : TestBase
{
	protected SettingManerger set;
	protected PlayerScript pl;

	/// <summary>
	/// save runs after the empty save and base flags are written and before Main loads, so its keys
	/// override them. run is how long to play after loading, and 0 stops right after the load.
	/// alone false keeps the scene's enemies.
	/// </summary>
	protected void Play(Action save = null, float run = 2.2f, bool alone = true)
	{
		Prefs();
		PlayerPrefs.SetInt("TrainingTyutorealFlg1", 1);
		PlayerPrefs.SetInt("GameDataInstance", 1);
		save?.Invoke();
		// A fixed seed makes spawns and random rolls repeat from run to run.
		UnityEngine.Random.InitState(7);
		Load("Main");
		set = Find<SettingManerger>();
		pl = set.playerScript;
		// abirty[6] at -10 keeps criticals off; the damage test raises it to 990 to force one.
		GlobalParam.abirty[6] = -10;
		if (alone) foreach (EnemyScript e in All<EnemyScript>()) Object.Destroy(e.gameObject);
		Run(run);
	}

	// A run with ability id in slot 0, its tutorial seen.
	protected void PlayAbility(int id) { Play(() => { PlayerPrefs.SetInt("EquipeSkill_0", id); PlayerPrefs.SetInt("TrainingTyutorealFlg3", 1); }); }

	/// <summary>
	/// Copies a prefab at the player's position offset by dx and dy, unrotated.
	/// </summary>
	GameObject Put(GameObject prefab, float dx, float dy) { return Object.Instantiate(prefab, pl._transForm.position + new Vector3(dx, dy, 0), Quaternion.identity); }

	// An enemy dx ahead of the player; move 24 stands still.
	protected EnemyScript Spawn(int id, float dx, int move = 24)
	{
		GameObject prefab = StageResources.Enemy(id);
		// moveType is written on the prefab itself, so the copy starts with it. Every later spawn
		// of the same id overwrites it again.
		prefab.GetComponent<EnemyScript>().moveType = move;
		EnemyScript e = Put(prefab, dx, 0).GetComponent<EnemyScript>();
		e.setting = set;
		// Plays 0.02 s so the new object has run its first frames before the caller acts on it.
		Run(0.02f);
		return e;
	}

	protected EnemyShot Shot(float dx, float dy = 0.2f, bool homing = false)
	{
		// The shot prefab is enemy 0's enemyShotObj. Speed is set to 1 and homing is chosen per
		// call.
		EnemyShot s = Put(StageResources.Enemy(0).GetComponent<EnemyScript>().enemyShotObj, dx, dy).GetComponent<EnemyShot>();
		s.setting = set;
		s.moveSpeed = 1;
		s.hormingFlg = homing;
		Run(0.02f);
		return s;
	}

	// One hit's damage on an enemy with plenty of HP.
	protected static int Strike(EnemyScript e, GameObject by)
	{
		// HP 1000 keeps one hit from killing, and the damage is read back as 1000 minus what is
		// left: 970 left gives 30.
		e.HP = 1000;
		Host.Trigger(e.gameObject, by);
		return 1000 - e.HP;
	}

	protected void Kill(EnemyScript e)
	{
		// HP 1 lets any sword hit kill.
		e.HP = 1;
		Host.Trigger(e.gameObject, Sword);
	}

	protected GameObject Sword { get { return pl.attackCollider[0].gameObject; } }
	protected static T[] All<T>() { return Host.Objects().Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray(); }
	/// <summary>
	/// Finds the last active damage text in the object list and returns its colour.
	/// </summary>
	protected static Color DamageColor() { return Host.Objects().Last(o => o.name == "DamageText(Clone)" && o.activeSelf).GetComponent<Text>().color; }
	protected static float X(Component c) { return c.transform.position.x; }
	protected static Vector2 V(Component c) { return c.GetComponent<Rigidbody2D>().velocity; }
}

public class MainRunTests : MainTest
{
	[Fact]
	public void RunStartsAndIsPlayedByMovesJumpsAndAttacksToTheGoal()
	{
		// Moves button 1 to (7,7,7) through its saved position. run 0 and alone false keep the
		// start text and the scene's own enemies.
		Play(() => { foreach (string a in new[] { "X", "Y", "Z" }) PlayerPrefs.SetFloat("ButtonPos1_" + a, 7); }, 0, false);
		Assert.Contains("GameText: START", Shown());
		Assert.Equal(new Vector3(7, 7, 7), set.gameControoler.Button[1].transform.position);
		Run(3.2f);
		Assert.True(GlobalParam.nowStep == GlobalParam.STEP.GAME && GlobalParam.gameTime > 0.9f);
		Assert.Contains("Time: " + GlobalParam.gameTime.ToString("N2"), Shown());
		// the player walks on, jumps just before each hole and attacks all the way
		Do("PlayerScript.RightButtonDown");
		// At most 3000 steps, stopping as soon as the step leaves GAME.
		for (int i = 0; i < 3000 && GlobalParam.nowStep == GlobalParam.STEP.GAME; i++)
		{
			// Jumps when a hole lies between 0.4 and 0.5 units ahead of the player.
			if (All<FoolDownBlock>().Any(h => X(h) - X(pl) > 0.4f && X(h) - X(pl) < 0.5f)) Do("PlayerScript.JumpButton");
			Do("PlayerScript.AttackButton");
		}
		Assert.Equal(GlobalParam.STEP.GAMECLEAR, GlobalParam.nowStep);
		Assert.True(set.battleViwe.getSoulNum > 0 && Host.Find("Scenery0").transform.position.x > 0);
		// The object groups number the six FloorDatas counts in row 0 plus 3, and the goal floor
		// is the last one.
		Assert.Equal(Enumerable.Range(0, 6).Sum(i => GameData.FloorDatas[0, i]) + 3, All<ObjGrupe>().Length);
		Assert.StartsWith("GoalFloor_0_0", All<ObjGrupe>().Last().name);
	}

	[Fact]
	public void TutorialsOneAndThirteenShow()
	{
		// With tutorial 1 unseen, its window shows and pauses the game; closing it saves the flag.
		Play(() => PlayerPrefs.SetInt("TrainingTyutorealFlg1", 0), 1.1f);
		Assert.True(Shown().Contains("ゴールを目指そう") && Time.timeScale == 0);
		Do("TyutorealControoler.CloseButton");
		Assert.Equal(1, PlayerPrefs.GetInt("TrainingTyutorealFlg1"));
		Play(() => PlayerPrefs.SetInt("TrainingTyutorealFlg11", 1), 1.1f);
		Assert.Contains("押しっぱなし", Shown());
	}

	[Fact]
	public void PlayerMovesJumpsOnlyFromGroundAndAttacks()
	{
		Play();
		Do("PlayerScript.RightButtonDown");
		Run(0.5f);
		Do("PlayerScript.MoveButtonUp");
		float x = X(pl);
		// Releasing the button brings nowSpeed to 0.
		Assert.True(x > -0.7f && pl.nowSpeed == 0);
		Do("PlayerScript.JumpButton");
		float vy = pl.body2d.velocity.y;
		Assert.True(vy > 0 && !pl.IsGrounded());
		// A second jump in the air adds no lift, so the upward speed has dropped.
		Do("PlayerScript.JumpButton");
		Assert.True(pl.body2d.velocity.y < vy);
		Run(1);
		// After landing, x is unchanged, so the jump moved the player only up and down.
		Assert.True(pl.IsGrounded() && X(pl) == x);
		EnemyScript e = Spawn(1, 0.5f);
		Do("PlayerScript.AttackButton");
		Assert.True(pl.attackFlg && Sword.activeSelf);
		Assert.Contains("DamageText(Clone): " + Strike(e, Sword), Shown());
		Run(0.4f);
		// 0.4 s later the swing is over and the sword collider is off.
		Assert.False(pl.attackFlg || Sword.activeSelf);
	}

	[Fact]
	public void AbilityHitsPushesAndFreezesWithCooldown()
	{
		PlayAbility(2);
		EnemyScript e = Spawn(47, 0.6f);
		Do("PlayerScript.SkillButton 0");
		SkillObj skill = pl.GetComponentInChildren<SkillObj>();
		Assert.True(pl.skillDoFlg && skill.tag == "PlayerSkill" && skill.skillIndex == 2);
		Assert.True(Strike(e, skill.gameObject) > 0 && V(e).x > 0);
		// Hits until the enemy is tinted (0,1,1,1), at most 10 times.
		for (int i = 0; i < 10 && e.GetComponent<SpriteRenderer>().color != new Color(0, 1, 1, 1); i++) Strike(e, skill.gameObject);
		Assert.Equal(new Color(0, 1, 1, 1), e.GetComponent<SpriteRenderer>().color);
		Run(0.5f);
		// Inside the cooldown the skill is refused; after 5 more seconds it works.
		Do("PlayerScript.SkillButton 0");
		Assert.False(pl.skillDoFlg);
		Run(5);
		Do("PlayerScript.SkillButton 0");
		Assert.True(pl.skillDoFlg);
	}

	[Fact]
	public void PushAbilityPushesByItsShareOfTheDistance()
	{
		PlayAbility(4);
		EnemyScript e = Spawn(47, 1.5f);
		Do("PlayerScript.SkillButton 0");
		SkillObj skill = pl.GetComponentInChildren<SkillObj>();
		// Push is the skill-to-enemy distance times 1.5, and the velocity scales it by
		// EnemyDatas[47,2] / 10. For example, distance 1.2 and a table value of 10 give 1.8.
		float push = (X(e) - X(skill)) * 1.5f;
		Strike(e, skill.gameObject);
		Assert.Equal(push * EnemyData.EnemyDatas[47, 2] / 10f, V(e).x, 2);
	}

	[Fact]
	public void DashAbilityGoesTheWayThePlayerFaces()
	{
		PlayAbility(6);
		// Pressing left and releasing leaves the player standing and facing left.
		Do("PlayerScript.LeftButtonDown");
		Do("PlayerScript.MoveButtonUp");
		float x = X(pl);
		Do("PlayerScript.SkillButton 0");
		Assert.True(pl.skillMoveFlg && X(pl.GetComponentInChildren<SkillObj>()) < X(pl));
		Run(0.2f);
		Assert.True(X(pl) < x - 0.5f);
	}

	[Fact]
	public void PlayerIsHurtRecoversAndStandsAgainAfterAFall()
	{
		Play();
		// Enemy 0 touching the player hurts them, makes them invulnerable and knocks them back to
		// the left; both flags clear within 1.65 s.
		EnemyScript e = Spawn(0, 0.3f);
		Host.Trigger(e.gameObject, pl.gameObject);
		Run(0.05f);
		Assert.True(pl.hitDamageFlg && pl.NoDamageFlg && pl.body2d.velocity.x < 0);
		Run(1.6f);
		Assert.False(pl.hitDamageFlg || pl.NoDamageFlg);
		Kill(e);
		Do("PlayerScript.RightButtonDown");
		// Walks right in 0.01 s steps, at most 300, until the player falls into the hole.
		for (int i = 0; i < 300 && !pl.foolDownFlg; i++) Run(0.01f);
		Do("PlayerScript.MoveButtonUp");
		// playerPastTimePos at the start of the fall is where the player is put back after about a
		// second.
		Vector2 safe = set.gameControoler.playerPastTimePos;
		Assert.True(pl.foolDownFlg && Math.Abs(X(pl) - X(Find<FoolDownBlock>())) < 0.3f);
		Run(0.5f);
		Assert.True(pl.foolDownFlg && pl._transForm.position.y < -1);
		Run(0.5f);
		Assert.True(!pl.foolDownFlg && safe == (Vector2)pl._transForm.position);
	}

	[Fact]
	public void EnemiesWakeNearAndMoveByPattern()
	{
		Play();
		// Enemy 0 with move 1 sits still 4 units away. Bringing the player 1 unit closer wakes it,
		// and it walks left toward the player.
		EnemyScript walk = Spawn(0, 4, 1);
		Run(0.3f);
		Assert.Equal(4, X(walk) - X(pl), 3);
		pl._transForm.position += Vector3.right;
		Run(0.3f);
		Assert.True(V(walk).x < 0 && X(walk) - X(pl) < 3);
		// Enemy 4 with move 7 moves vertically.
		Assert.True(V(Spawn(4, 1, 7)).y != 0);
		// Enemy 2 with move 9 fires the shot checked below (EnemyID 2).
		Spawn(2, 2, 9);
		EnemyScript near = Spawn(5, 0.8f, 11);
		// Enemy 5 with move 11 has its attack collider open at 0.42 s and closed by 0.62 s.
		Run(0.42f);
		Assert.True(near.attackCollider.activeSelf);
		Run(0.2f);
		Assert.True(!near.attackCollider.activeSelf && V(Find<EnemyShot>()).x < 0 && Find<EnemyShot>().EnemyID == 2);
	}

	[Fact]
	public void ParryWithinTheAttackWindowBoostsTheNextHit()
	{
		Play();
		EnemyScript e = Spawn(5, 0.6f, 11);
		Run(0.42f);
		// A sword hit while the attack collider is open parries. It does no damage, sets the Pary
		// animation, closes the collider and sets timeScale to 0.07.
		Host.Trigger(e.gameObject, Sword);
		Assert.True(e.HP == e.maxHP && e.GetComponent<Animator>().GetBool("Pary") && !e.attackCollider.activeSelf && Time.timeScale == 0.07f);
		int boosted = Strike(e, Sword);
		Assert.Equal(set.battleViwe.damageTextColor[2], DamageColor());
		// The hit after a parry uses damageTextColor[2] and beats the same hit on a fresh still
		// enemy 5.
		Assert.True(boosted > Strike(Spawn(5, 0.6f), Sword));
	}

	[Fact]
	public void OneAttackHitsAnEnemyOnce()
	{
		Play();
		// One press of attack, played through its whole swing, must deal exactly one triggered
		// hit's damage.
		int plain = Strike(Spawn(1, 0.3f), Sword);
		EnemyScript e = Spawn(1, 0.3f);
		e.HP = 1000;
		Do("PlayerScript.AttackButton");
		Run(0.4f);
		Assert.Equal(plain, 1000 - e.HP);
	}

	[Fact]
	public void DamageGrowsNearerInTheAirAndTriplesOnACritical()
	{
		Play();
		int plain = Strike(Spawn(1, 0.35f), Sword);
		// The same hit does less at 1 unit than at 0.35.
		Assert.True(Strike(Spawn(1, 1), Sword) < plain);
		// With abirty[3] at 50, an airborne hit does plain plus half (integer division): plain 21
		// gives 31.
		GlobalParam.abirty[3] = 50;
		EnemyScript e = Spawn(1, 0.35f);
		e.HP = 1000;
		Do("PlayerScript.JumpButton");
		Do("PlayerScript.AttackButton");
		Run(0.05f);
		Assert.Equal(plain + plain / 2, 1000 - e.HP);
		Run(1);
		GlobalParam.abirty[6] = 990;
		// A forced critical does three times plain and uses damageTextColor[1].
		Assert.Equal(3 * plain, Strike(Spawn(1, 0.35f), Sword));
		Assert.Equal(set.battleViwe.damageTextColor[1], DamageColor());
	}

	[Fact]
	public void EnemyBeyondFourAndAHalfUnitsOrFallenIsRemoved()
	{
		Play();
		EnemyScript far = Spawn(0, 3), fallen = Spawn(0, 2);
		Transform bar = far.hpBar;
		far.transform.position += Vector3.right * 1.4f;
		Run(0.05f);
		// Enemy 4.4 units ahead is kept.
		Assert.Equal(4.4f, X(far) - X(pl), 3);
		far.transform.position += Vector3.right * 0.2f;
		fallen.transform.position += Vector3.down;
		Run(0.05f);
		// At 4.6 units ahead, or 1 unit below the floor, the enemy is removed and its HP bar is
		// hidden.
		Assert.True(far == null && fallen == null && !bar.gameObject.activeSelf);
	}

	[Fact]
	public void DeadEnemyGivesSoulsAndAStoneAndBoss43Clears()
	{
		Play();
		Kill(Spawn(33, 0.5f));
		Run(1);
		// The souls gained are 10 times GetSoul(10, 33).
		Assert.Contains("Soul: " + 10 * GetState.GetSoul(10, 33), Shown());
		// the stone falls where the player stands
		Assert.True(GlobalParam.getMaterialCount == 1 && GetState.getMaterialDataList.Count == 1 && Find<DropMaterial>() == null);
		// souls of the boss and of the enemy killed at the clear count in the save
		Spawn(0, 2);
		// Killing boss 43 clears the run at once, with enemy 0 still alive.
		Kill(Spawn(43, 1));
		Run(0.05f);
		Assert.Equal(GlobalParam.STEP.GAMECLEAR, GlobalParam.nowStep);
		Run(1);
		Assert.True(set.battleViwe.getSoulNum > 10 * GetState.GetSoul(10, 33));
		Assert.Equal(set.battleViwe.getSoulNum, PlayerPrefs.GetInt("HaveSoul"));
	}

	[Fact]
	public void ShotsHurtAreKnockedBackAndBroken()
	{
		PlayAbility(5);
		EnemyShot s = Shot(2);
		Run(0.5f);
		// At speed 1 the shot moves 0.5 toward the player in 0.5 s, from 2 to 1.5 ahead.
		Assert.Equal(1.5f, X(s) - X(pl), 1);
		Host.Trigger(s.gameObject, pl.gameObject);
		// A shot hitting the player is destroyed, and the player is hurt and knocked back.
		Assert.True(s == null && pl.hitDamageFlg && pl.body2d.velocity.x < 0);
		s = Shot(2, 1, true);
		// A homing shot from above heads down and left toward the player.
		Assert.True(V(s).y < 0 && V(s).x < 0);
		// The PlayerSkill tag and ShotBlock both destroy shots, leaving none after 0.6 s.
		Host.Trigger(s.gameObject, "PlayerSkill");
		Host.Trigger(Shot(2).gameObject, "ShotBlock");
		Run(0.6f);
		Assert.Empty(All<EnemyShot>());
		EnemyScript e = Spawn(1, 2);
		s = Shot(1);
		Host.Trigger(s.gameObject, Sword);
		// The sword turns the shot around. The shot then damages an enemy and is destroyed.
		Assert.True(s.moveChangeFlg && V(s).x > 0);
		Host.Trigger(s.gameObject, e.gameObject);
		Assert.True(s == null && e.HP < e.maxHP);
		Do("PlayerScript.SkillButton 0");
		Host.Trigger(Shot(1).gameObject, pl.GetComponentInChildren<SkillObj>().gameObject);
		// A shot touching ability 5's skill object leaves 4 shots.
		Assert.Equal(4, All<EnemyShot>().Length);
	}

	[Fact]
	public void EnemyOverAHoleFallsAndIsRemoved()
	{
		Play();
		FoolDownBlock hole = Find<FoolDownBlock>();
		EnemyScript e = Spawn(0, X(hole) - X(pl));
		Run(0.3f);
		// An enemy placed over a hole turns its collider into a trigger and is gone within 0.8 s.
		Assert.True(e.GetComponent<CapsuleCollider2D>().isTrigger);
		Run(0.5f);
		Assert.True(e == null);
	}

	[Fact]
	public void GoalClearsOnlyDuringTheGame()
	{
		Play(null, 0.5f);
		Host.Trigger(pl.gameObject, "Goal");
		// At 0.5 s the run is not yet in GAME, so the goal sets no next step.
		Assert.Equal(GlobalParam.STEP.NONE, GlobalParam.nextStep);
		Run(2);
		Do("hit Player Goal");
		Run(0.05f);
		Assert.Equal(GlobalParam.STEP.GAMECLEAR, GlobalParam.nowStep);
		Assert.Contains("GameText: CLEAR", Shown());
	}
}

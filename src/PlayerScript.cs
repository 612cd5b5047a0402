/*
 * Moves the player from buttons that set a speed or start a jump, an attack or a skill. Update
 * sets the horizontal velocity every frame and leaves vertical motion to physics. Flags make
 * actions block each other: a hit, a fall or a step other than GAME stop control. Timed Invoke
 * calls undo the attack, the skill and invulnerability. A fall restores the player to the place
 * GameControoler last stored.
 */
using UnityEngine;

/// <summary>
/// The player. The battle buttons call the public handlers; enemies and shots read its flags.
/// Gravity brings a jump, a push or a fall back down; the ground checker says whether it stands.
/// </summary>
public class PlayerScript : MonoBehaviour {

	public SettingManerger setting;
	public Transform _transForm;
	public Rigidbody2D body2d;
	public Animator animator;
	public IsGroundCheker isGroundCheker;
	// 0 地上攻撃 1 ジャンプ攻撃（tag "playerAttack"）
	public Collider2D[] attackCollider;
	// アビリティのオブジェクト（スキルidの順）
	public GameObject[] skillObj;

	public float moveSpeed = 1.2f;
	public float jumpPower = 3.5f;

	public float nowSpeed;
	public bool attackFlg;
	public bool skillDoFlg;
	public bool skillMoveFlg;
	public bool NoDamageFlg;
	public bool hitDamageFlg;
	public float addRecoverTime;
	public bool foolDownFlg;

	float[] skillCoolTime = new float[3];
	GameObject nowSkill;

	void Awake () {
		_transForm = transform;
		body2d = GetComponent<Rigidbody2D>();
		animator = GetComponent<Animator>();
	}

	void Update () {
		// Cooldowns only count down; a skill is ready once its value reaches 0 or less.
		for(int i = 0; i < skillCoolTime.Length;i++){
			skillCoolTime[i] -= Time.deltaTime;
		}
		// 被弾から0.5秒で操作が戻る
		if(hitDamageFlg){
			addRecoverTime += Time.deltaTime;
			if(addRecoverTime > 0.5f){
				hitDamageFlg = false;
			}
		}
		// While falling, velocity is left alone so the drop set by FoolDown goes on.
		if(foolDownFlg){
			return;
		}
		Vector2 v = body2d.velocity;
		// During a hit, x is not touched, so a push keeps going.
		if(!hitDamageFlg){
			v.x = 0;
			if(GlobalParam.nowStep == GlobalParam.STEP.GAME){
				// Outside GAME x stays 0. A moving skill goes 3×1.2 = 3.6 in the facing direction.
				v.x = skillMoveFlg ? moveSpeed * 3f * Facing() : nowSpeed;
			}
		}
		body2d.velocity = v;
	}

	bool CanControl(){
		return GlobalParam.nowStep == GlobalParam.STEP.GAME && !hitDamageFlg && !foolDownFlg;
	}

	public bool IsGrounded(){
		// Rising speed doesn't count, so the checker still touching the floor right after a jump
		// allows no second jump.
		return !foolDownFlg && body2d.velocity.y <= 0 && isGroundCheker.IsGround();
	}

	//向いている方向（左が-1）
	float Facing(){
		return GetComponent<SpriteRenderer>().flipX ? -1f : 1f;
	}

	//移動ボタン（押している間）
	public void LeftButtonDown(){
		Move(-1);
	}
	public void RightButtonDown(){
		Move(1);
	}
	public void MoveButtonUp(){
		Move(0);
	}
	void Move(int dir){
		nowSpeed = moveSpeed * dir;
		animator.SetInteger("AnimState",dir == 0 ? 0 : 1);
		// Releasing keeps the last facing.
		if(dir != 0){
			GetComponent<SpriteRenderer>().flipX = dir < 0;
		}
	}

	public void JumpButton(){
		if(CanControl() && IsGrounded()){
			body2d.velocity = new Vector2(body2d.velocity.x,jumpPower);
			animator.SetTrigger("Jump");
			setting.soundController.SoundPlay(8);
		}
	}

	//攻撃判定を少しの間出す。空中ではジャンプ攻撃
	public void AttackButton(){
		if(attackFlg || !CanControl()){
			return;
		}
		bool ground = IsGrounded();
		// The flag blocks new attacks until OffAttack, 0.3 s later, turns both colliders off.
		attackFlg = true;
		attackCollider[ground ? 0 : 1].gameObject.SetActive(true);
		animator.PlayInFixedTime(ground ? "Vampire_Attack" : "Vampire_JumpAttack",-1);
		setting.soundController.SoundPlay(10);
		Invoke("OffAttack",0.3f);
	}
	void OffAttack(){
		attackFlg = false;
		attackCollider[0].gameObject.SetActive(false);
		attackCollider[1].gameObject.SetActive(false);
	}

	//装備スロットnのアビリティを使う
	public void SkillButton(int slot){
		int id = PlayerPrefs.GetInt("EquipeSkill_" + slot,-1);
		// Needs an equipped skill, no skill running, a finished cooldown and control.
		if(id < 0 || skillDoFlg || skillCoolTime[slot] > 0 || !CanControl()){
			return;
		}
		skillDoFlg = true;
		// Skill columns: 1 cooldown in seconds, 4 counter tag, 5 length in hundredths of a second,
		// 6 moves the player.
		skillMoveFlg = PlayerData.SkillDatas[id,6] == 1;
		skillCoolTime[slot] = PlayerData.SkillDatas[id,1];
		nowSkill = Instantiate(skillObj[id],_transForm.position + new Vector3(0.4f * Facing(),0.2f,0),skillObj[id].transform.rotation);
		nowSkill.tag = PlayerData.SkillDatas[id,4] == 1 ? "ShotCounter" : "PlayerSkill";
		nowSkill.GetComponent<SkillObj>().skillData = PlayerData.SkillDatas;
		nowSkill.GetComponent<SkillObj>().skillIndex = id;
		// Set as the player's child, it moves with the player.
		nowSkill.transform.parent = _transForm;
		animator.PlayInFixedTime("Vampire_Skill",-1);
		setting.soundController.SoundPlay(12);
		// A column 5 of 50 ends the skill after 0.5 s.
		Invoke("EndSkill",PlayerData.SkillDatas[id,5] / 100f);
	}
	void EndSkill(){
		skillDoFlg = false;
		skillMoveFlg = false;
		if(nowSkill != null){
			Destroy(nowSkill);
		}
	}
	public void CancelSkillDo(){
		// The pending end is dropped so it can't run twice.
		CancelInvoke("EndSkill");
		EndSkill();
	}

	//踏まれた後、少しの間ダメージを受けない
	public void HitDamage(){
		NoDamageFlg = true;
		// A new hit starts the second again.
		CancelInvoke("OffNoDamage");
		Invoke("OffNoDamage",1f);
	}
	void OffNoDamage(){
		NoDamageFlg = false;
	}

	public void DoCounter(){
		animator.PlayInFixedTime("Vampire_Counter",-1);
		HitDamage();
	}

	//落ちて、少しして最後に立っていた場所に戻る
	public void FoolDown(){
		if(foolDownFlg){
			return;
		}
		foolDownFlg = true;
		// A skill running at the fall is ended at once.
		CancelSkillDo();
		body2d.velocity = new Vector2(0,-3f);
		Invoke("StandUp",1f);
	}
	void StandUp(){
		Vector2 pos = setting.gameControoler.playerPastTimePos;
		// Keeps the player's z while moving back.
		_transForm.position = new Vector3(pos.x,pos.y,_transForm.position.z);
		body2d.velocity = Vector2.zero;
		foolDownFlg = false;
		// Grants a second of invulnerability after standing up.
		HitDamage();
	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "Goal" && GlobalParam.nowStep == GlobalParam.STEP.GAME){
			// Only asks for the clear step and stops walking.
			GlobalParam.nextStep = GlobalParam.STEP.GAMECLEAR;
			nowSpeed = 0;
			animator.SetInteger("AnimState",0);
		}
	}
}

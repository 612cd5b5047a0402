/*
 * Runs one enemy projectile. Start sets its velocity once: it is either aimed at the player or
 * sent straight along x, and it is removed after 8 seconds at most. OnTriggerEnter2D branches on
 * the other object's tag and on moveChangeFlg. While the flag is false, the shot can hurt the
 * player or be turned back by the player's attacks. Once a hit sets it to true, the shot only
 * damages enemies and cancels shots that are still unreflected. ColliderOn and InstanceCounterShot
 * support the reflect paths, and ShotDestroy removes the shot with a pooled object left at its
 * place.
 */
using UnityEngine;

public class EnemyShot : MonoBehaviour {

	public SettingManerger setting;

	public int EnemyID;
	Rigidbody2D body2d;

	public float moveSpeed;
	public bool hormingFlg;
	public bool noCounterFlg;
	public bool moveChangeFlg;

	// Use this for initialization
	void Start () {
		// This timer runs whatever the shot hits, so a shot that never collides is still removed
		// after 8 seconds.
		Destroy(gameObject,8f);

		body2d = GetComponent<Rigidbody2D>();
		if(hormingFlg){
			if(!moveChangeFlg){
				// The target is the player's position raised by 0.25 units. Normalizing before
				// scaling makes the speed equal moveSpeed however far away the player is.
				Vector3 vec = new Vector3(setting.playerObj.transform.position.x,setting.playerObj.transform.position.y + 0.25f,setting.playerObj.transform.position.z) - transform.position;
				Vector2 normal = vec.normalized;
				body2d.velocity = new Vector2(normal.x * moveSpeed,normal.y * moveSpeed);
			}
			else{
				Vector2 normal = (transform.position - setting.playerObj.transform.position).normalized;
				body2d.velocity = new Vector2(normal.x * moveSpeed * -1f,normal.y * moveSpeed * 1f);
			}
		}
		else{
			if(!moveChangeFlg){
				// A straight shot moves left at moveSpeed. Its y velocity is kept as it stands,
				// and a reflected straight shot moves right instead.
				body2d.velocity = new Vector2(moveSpeed* -1f, body2d.velocity.y);
			}
			else{
				body2d.velocity = new Vector2(moveSpeed, body2d.velocity.y);
			}
		}
	}
	void OnTriggerEnter2D(Collider2D col){
		// Only unreflected shots react to player attacks, so a shot can be turned back once at
		// most.
		if(col.gameObject.tag == "playerAttack" && !moveChangeFlg){

			// Shots flagged noCounterFlg break on a player attack instead of being reflected.
			if(noCounterFlg){
				ShotDestroy();
				setting.soundController.SoundPlay(13);
			}
			else{
				setting.soundController.SoundPlay(11);
				moveChangeFlg = true;
				// Only the first collider found, circle before box, is switched off. ColliderOn
				// checks in the same order, so it switches the same one back on 0.1 seconds later.
				if(GetComponent<CircleCollider2D>() != null){
					GetComponent<CircleCollider2D>().enabled = false;
				}
				else if(GetComponent<BoxCollider2D>() != null){
					GetComponent<BoxCollider2D>().enabled = false;
				}
				Invoke("ColliderOn",0.1f);

				// The shot now moves right at moveSpeed with its vertical motion mirrored. For
				// example, a velocity of (-3, 1) with moveSpeed 3 becomes (3, -1).
				body2d.velocity = new Vector2(moveSpeed, body2d.velocity.y * -1);
				if(GetComponent<SpriteRenderer>() != null){
					GetComponent<SpriteRenderer>().flipX = !GetComponent<SpriteRenderer>().flipX;
				}
			}
		}else if(col.gameObject.tag == "PlayerSkill" && !moveChangeFlg){
			ShotDestroy();
		}else if(col.gameObject.tag == "Player" && !moveChangeFlg){
			setting.soundController.SoundPlay(15);
			// Knockback comes from columns 6 and 7 of this EnemyID's row, divided by 100. An entry
			// of 250 gives 2.5 units per second.
			setting.playerObj.GetComponent<Rigidbody2D>().velocity = new Vector2(EnemyData.EnemyDatas[EnemyID,6] / 100f,EnemyData.EnemyDatas[EnemyID,7] / 100f);
			setting.playerScript.hitDamageFlg = true;
			setting.playerScript.addRecoverTime = 0f;
			setting.playerScript.animator.SetTrigger("Hurt");
			setting.playerScript.animator.PlayInFixedTime("Vampire_Hurt",-1);
			setting.playerScript.CancelSkillDo();
			// Hitting the player removes the shot without ShotDestroy, so no pooled object is
			// spawned.
			Destroy(this.gameObject);
		}
		else if(col.gameObject.tag == "Enemy" && moveChangeFlg){
			// A reflected shot skips enemies already marked dead and passes through them.
			if(!col.gameObject.GetComponent<EnemyScript>().deadFlg){
				col.gameObject.GetComponent<EnemyScript>().HitDamage(0.3f,0.3f,0.3f,true,false,-1);
				Destroy(this.gameObject);
			}
		}
		else if(col.gameObject.tag == "EnemyShot" && moveChangeFlg){
			// Checking the other shot's flag keeps two reflected shots from cancelling each other.
			if(!col.gameObject.GetComponent<EnemyShot>().moveChangeFlg){
				Destroy(col.gameObject);
				ShotDestroy();
			}
		}
		else if(col.gameObject.tag == "ShotCounter" && !moveChangeFlg){
			setting.soundController.SoundPlay(11);
			moveChangeFlg = true;
			body2d.velocity = new Vector2(moveSpeed, body2d.velocity.y);
			// The clone count is entry 2 of the counter skill's row divided by 10. It is re-read
			// on every pass of the loop.
			for(int i = 0; i< col.gameObject.GetComponent<SkillObj>().skillData[col.gameObject.GetComponent<SkillObj>().skillIndex,2] / 10;i++){
				InstanceCounterShot();
			}
		}
		else if(col.gameObject.tag == "ShotBlock"){
			ShotDestroy();
		}
	}
	void InstanceCounterShot(){
		GameObject obj = Instantiate(this.gameObject,gameObject.transform.position,gameObject.transform.rotation);
		obj.GetComponent<EnemyShot>().EnemyID = EnemyID;
		obj.GetComponent<EnemyShot>().setting = setting;
		obj.GetComponent<EnemyShot>().moveChangeFlg = true;
		obj.GetComponent<EnemyShot>().hormingFlg = false;
		if(obj.GetComponent<SpriteRenderer>() != null){
			// The clone's flipX is set opposite to this shot's current flipX, read from this
			// shot's own SpriteRenderer.
			obj.GetComponent<SpriteRenderer>().flipX = !GetComponent<SpriteRenderer>().flipX;
		}
		// Random x offset in -0.1 to 0.25 and y in -0.35 to 0.35 fan the clones out so they don't
		// overlap; the clone's Start keeps both.
		obj.GetComponent<EnemyShot>().moveSpeed = this.moveSpeed + UnityEngine.Random.Range(-0.1f,0.25f);
		obj.GetComponent<Rigidbody2D>().velocity = new Vector2(obj.GetComponent<EnemyShot>().moveSpeed, UnityEngine.Random.Range(-0.35f,0.35f));
		// Clones last 2.5 seconds instead of the 8 seconds set in Start.
		Destroy(obj,2.5f);
	}
	void ColliderOn(){
		if(GetComponent<CircleCollider2D>() != null){
			GetComponent<CircleCollider2D>().enabled = true;
		}
		else if(GetComponent<BoxCollider2D>() != null){
			GetComponent<BoxCollider2D>().enabled = true;
		}
	}
	void ShotDestroy(){
		// The pooled object is placed at the shot's position before the shot is destroyed.
		setting.Pool.InstangeObj5(transform.position,transform.rotation);
		Destroy(gameObject);
	}
}

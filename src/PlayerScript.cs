using UnityEngine;

public class PlayerScript : MonoBehaviour {
	public Transform _transForm;
	public Rigidbody2D body2d;
	public Animator animator;
	public IsGroundCheker isGroundCheker;
	public Collider2D[] attackCollider;
	public float nowSpeed;
	public bool attackFlg;
	public bool skillDoFlg;
	public bool skillMoveFlg;
	public bool NoDamageFlg;
	public bool hitDamageFlg;
	public float addRecoverTime;
	public bool foolDownFlg;

	public bool IsGrounded(){ return true; }
	public void HitDamage(){}
	public void CancelSkillDo(){}
	public void DoCounter(){}
	public void FoolDown(){}
}

using UnityEngine;

public class IsGroundCheker : MonoBehaviour {
	public bool IsGround(){ return true; }
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the "Ground" and "Block" colliders it touches.
/// </summary>
public class IsGroundCheker : MonoBehaviour {

	HashSet<Collider2D> grounds = new HashSet<Collider2D>();

	public bool IsGround(){
		return grounds.Count > 0;
	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "Ground" || col.gameObject.tag == "Block"){
			grounds.Add(col);
		}
	}
	void OnTriggerExit2D(Collider2D col){
		grounds.Remove(col);
	}
}

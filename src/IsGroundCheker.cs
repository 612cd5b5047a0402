using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the "Ground" and "Block" colliders it touches; the ones it is placed on count from the
/// start.
/// </summary>
public class IsGroundCheker : MonoBehaviour {

	HashSet<Collider2D> grounds = new HashSet<Collider2D>();

	void Start () {
		Bounds my = GetComponent<Collider2D>().bounds;
		foreach(string tag in new string[]{"Ground","Block"}){
			foreach(GameObject obj in GameObject.FindGameObjectsWithTag(tag)){
				Collider2D col = obj.GetComponent<Collider2D>();
				if(col != null && col.bounds.min.x < my.max.x && col.bounds.max.x > my.min.x && col.bounds.min.y < my.max.y && col.bounds.max.y > my.min.y){
					grounds.Add(col);
				}
			}
		}
	}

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

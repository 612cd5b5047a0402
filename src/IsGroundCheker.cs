using UnityEngine;

/// <summary>
/// Counts the "Ground" and "Block" colliders it touches; the ones it is placed on count from the
/// start.
/// </summary>
public class IsGroundCheker : MonoBehaviour {

	int groundCount;

	void Start () {
		Bounds my = GetComponent<Collider2D>().bounds;
		foreach(string tag in new string[]{"Ground","Block"}){
			foreach(GameObject obj in GameObject.FindGameObjectsWithTag(tag)){
				Collider2D col = obj.GetComponent<Collider2D>();
				if(col != null && col.bounds.min.x < my.max.x && col.bounds.max.x > my.min.x && col.bounds.min.y < my.max.y && col.bounds.max.y > my.min.y){
					groundCount++;
				}
			}
		}
	}

	public bool IsGround(){
		return groundCount > 0;
	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "Ground" || col.gameObject.tag == "Block"){
			groundCount++;
		}
	}
	void OnTriggerExit2D(Collider2D col){
		if((col.gameObject.tag == "Ground" || col.gameObject.tag == "Block") && groundCount > 0){
			groundCount--;
		}
	}
}

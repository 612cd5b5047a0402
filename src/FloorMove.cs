/*
 * Moves this object along x by moveX each time its trigger meets an object tagged wall. y and z
 * are left unchanged.
 */
using UnityEngine;

public class FloorMove : MonoBehaviour {

	SettingManerger setting;

	public float moveX;

	// Use this for initialization
	void Start () {
		setting = GameObject.FindGameObjectWithTag("Setting").GetComponent<SettingManerger>();
	}
	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "wall"){
			gameObject.transform.position = new Vector3(gameObject.transform.position.x + moveX,gameObject.transform.position.y,gameObject.transform.position.z);
		}
	}
}

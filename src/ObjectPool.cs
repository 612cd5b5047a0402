/*
 * Reuses hidden copies of a few prefabs instead of making new ones each time. Take keeps a list
 * per prefab and wakes the first hidden copy, making a new one only when none is free. Effects are
 * timed to hide after a second. HP bars and souls stay shown until a caller hides them, as
 * ObjDestroy3 does.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reuses hidden copies of the battle's small objects. prefab: 0 damage text, 1 hit effect,
/// 2 HP bar, 3 soul, 4 broken-shot effect, 5 skill-hit effect. Effects hide after a second.
/// </summary>
public class ObjectPool : MonoBehaviour {

	public GameObject[] prefab;

	List<GameObject>[] pool;
	List<GameObject> showObj = new List<GameObject>();
	List<float> hideTime = new List<float>();

	public GameObject InstangeObj1(Vector3 pos, Quaternion rot){ return Take(0,pos,rot,true); }
	public GameObject InstangeObj2(Vector3 pos, Quaternion rot){ return Take(1,pos,rot,true); }
	public GameObject InstangeObj3(Vector3 pos, Quaternion rot){ return Take(2,pos,rot,false); }
	public GameObject InstangeObj4(Vector3 pos, Quaternion rot){ return Take(3,pos,rot,false); }
	public GameObject InstangeObj5(Vector3 pos, Quaternion rot){ return Take(4,pos,rot,true); }
	public GameObject InstangeObj6(Vector3 pos, Quaternion rot){ return Take(5,pos,rot,true); }

	//HPバーを次の敵のために隠す
	public void ObjDestroy3(GameObject obj){
		obj.SetActive(false);
	}

	/// <summary>
	/// The lists are made on first use, one per prefab.
	/// </summary>
	GameObject Take(int n, Vector3 pos, Quaternion rot, bool effectFlg){
		if(pool == null){
			pool = new List<GameObject>[prefab.Length];
			for(int i = 0; i < pool.Length;i++){
				pool[i] = new List<GameObject>();
			}
		}
		GameObject obj = null;
		foreach(GameObject o in pool[n]){
			// Copies destroyed elsewhere are skipped.
			if(o != null && !o.activeSelf){
				obj = o;
				break;
			}
		}
		if(obj == null){
			obj = Instantiate(prefab[n],pos,rot);
			pool[n].Add(obj);
		}
		obj.transform.position = pos;
		obj.transform.rotation = rot;
		// A woken copy starts at rest, not with its old speed.
		if(obj.GetComponent<Rigidbody2D>() != null){
			obj.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		}
		obj.SetActive(true);
		// Each timed object gets its own hide time at the same index in the parallel list.
		if(effectFlg){
			showObj.Add(obj);
			hideTime.Add(Time.time + 1f);
		}
		return obj;
	}

	void Update () {
		// Walks backwards so RemoveAt does not skip the next entry.
		for(int i = showObj.Count - 1; i >= 0;i--){
			if(Time.time >= hideTime[i]){
				if(showObj[i] != null){
					showObj[i].SetActive(false);
				}
				showObj.RemoveAt(i);
				hideTime.RemoveAt(i);
			}
		}
	}
}

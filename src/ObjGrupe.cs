using UnityEngine;

/// <summary>
/// A floor and what stands on it: hands the setting to its enemies before they start.
/// </summary>
public class ObjGrupe : MonoBehaviour {

	public SettingManerger setting;

	void Awake () {
		// FloorBuilder sets setting only after Instantiate has called Awake
		if(setting == null){
			setting = GameObject.FindGameObjectWithTag("Setting").GetComponent<SettingManerger>();
		}
		foreach(EnemyScript enemy in GetComponentsInChildren<EnemyScript>(true)){
			enemy.setting = setting;
		}
	}
}

using UnityEngine;

/// <summary>
/// A soul dropped by an enemy: it is collected into the run's soul count after a moment.
/// </summary>
public class SoulScript : MonoBehaviour {

	public int soulNum;
	SettingManerger setting;

	void Awake () {
		setting = GameObject.FindGameObjectWithTag("Setting").GetComponent<SettingManerger>();
	}

	public void DoStart(){
		CancelInvoke("GetSoul");
		Invoke("GetSoul",0.8f);
	}

	void GetSoul(){
		setting.battleViwe.getSoulNum += soulNum;
		gameObject.SetActive(false);
	}
}

using UnityEngine;

/// <summary>
/// A soul dropped by an enemy: it counts into the run's souls when dropped and hides after a moment.
/// </summary>
public class SoulScript : MonoBehaviour {

	public int soulNum;
	SettingManerger setting;

	void Awake () {
		setting = GameObject.FindGameObjectWithTag("Setting").GetComponent<SettingManerger>();
	}

	public void DoStart(){
		setting.battleViwe.getSoulNum += soulNum;
		CancelInvoke("GetSoul");
		Invoke("GetSoul",0.8f);
	}

	void GetSoul(){
		gameObject.SetActive(false);
	}
}

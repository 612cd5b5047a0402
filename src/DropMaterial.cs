using UnityEngine;

/// <summary>
/// A magic stone dropped by an enemy: the player picks it up as a material of this run.
/// </summary>
public class DropMaterial : MonoBehaviour {

	public SettingManerger setting;

	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "Player"){
			GetState.getMaterialDataList.Add(GetState.MakeMaterial(GlobalParam.difficultLevel));
			GlobalParam.getMaterialCount++;
			setting.soundController.SoundPlay(7);
			Destroy(gameObject);
		}
	}
}

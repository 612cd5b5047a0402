/*
 * Stores a drawn ability's id in the first free ownership slot, under the keys SkillData0,
 * SkillData1 and so on, and shows the ability's name in the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillGatyaWindow : MonoBehaviour {
	public SettingManerger setting;
	public GameObject window;
	public Text skillNameText;

	//空いている所持枠に入れて表示する
	public void StartGetPark (int skill) {
		int i = FreeSlot ();
		// When every slot is taken, the ability is not saved, but its name is still shown.
		if (i >= 0) {
			PlayerPrefs.SetInt ("SkillData" + i, skill);
		}
		skillNameText.text = PlayerData.SkillName [skill];
		window.SetActive (true);
	}

	//最初の空いている所持枠（なければ-1）
	public int FreeSlot () {
		for (int i = 0; i < GlobalParam.haveMaxSkillNum; i++) {
			if (!PlayerPrefs.HasKey ("SkillData" + i)) {
				return i;
			}
		}
		return -1;
	}
}

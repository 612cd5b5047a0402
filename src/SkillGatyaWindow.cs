using UnityEngine;
using UnityEngine.UI;

public class SkillGatyaWindow : MonoBehaviour {
	public SettingManerger setting;
	public GameObject window;
	public Text skillNameText;

	//空いている所持枠に入れて表示する
	public void StartGetPark (int skill) {
		for (int i = 0; i < GlobalParam.haveMaxSkillNum; i++) {
			if (!PlayerPrefs.HasKey ("SkillData" + i)) {
				PlayerPrefs.SetInt ("SkillData" + i, skill);
				break;
			}
		}
		skillNameText.text = PlayerData.SkillName [skill];
		window.SetActive (true);
	}
}

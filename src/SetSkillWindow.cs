/*
 * Lets the player put owned skills (SkillData0 onward) into the three slots. Tapping a skill
 * selects it, then tapping a slot equips it there, or empties the slot if nothing is selected. A
 * slot is locked while its index is above DemonPower1, so power 0 leaves only slot 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetSkillWindow : MonoBehaviour {
	public SettingManerger setting;
	//所持アビリティ（SkillData0～）
	public Text[] skillText;
	//装備枠（EquipeSkill_0～2）
	public Text[] slotText;
	int selectSkill = -1;

	public void OpenWindow () {
		gameObject.SetActive (true);
		// Any earlier selection is dropped.
		selectSkill = -1;
		ShowSkill ();
	}

	void ShowSkill () {
		for (int i = 0; i < skillText.Length; i++) {
			if (PlayerPrefs.HasKey ("SkillData" + i)) {
				// The saved value is an index into SkillName, and the selected skill gets a mark.
				skillText [i].text = PlayerData.SkillName [PlayerPrefs.GetInt ("SkillData" + i)] + (i == selectSkill ? " ◀" : "");
			} else {
				skillText [i].text = "";
			}
		}
		for (int i = 0; i < slotText.Length; i++) {
			int skill = PlayerPrefs.GetInt ("EquipeSkill_" + i, -1);
			if (i > PlayerPrefs.GetInt ("DemonPower1")) {
				slotText [i].text = "ロック中";
			} else if (skill == -1) {
				slotText [i].text = "未装備";
			} else {
				slotText [i].text = PlayerData.SkillName [skill];
			}
		}
	}

	//所持アビリティを選ぶ
	public void SelectSkill (int index) {
		if (PlayerPrefs.HasKey ("SkillData" + index)) {
			setting.soundController.SoundPlay (SoundData.ClickSound);
			selectSkill = index;
			ShowSkill ();
		}
	}

	//選んだアビリティを枠に装備する（選んでいなければ外す）
	public void SetSlot (int slot) {
		if (slot > PlayerPrefs.GetInt ("DemonPower1")) {
			return;
		}
		int skill = -1;
		// The skill is first taken out of every slot, so it is never equipped twice.
		if (selectSkill != -1) {
			skill = PlayerPrefs.GetInt ("SkillData" + selectSkill);
			for (int i = 0; i < slotText.Length; i++) {
				if (PlayerPrefs.GetInt ("EquipeSkill_" + i) == skill) {
					PlayerPrefs.SetInt ("EquipeSkill_" + i, -1);
				}
			}
		}
		setting.soundController.SoundPlay (SoundData.ClickSound);
		PlayerPrefs.SetInt ("EquipeSkill_" + slot, skill);
		// The selection ends after each slot tap.
		selectSkill = -1;
		ShowSkill ();
	}

	public void CloseSetSkillWindow () {
		gameObject.SetActive (false);
	}
}

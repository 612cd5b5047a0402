/*
 * Shows stones on a fixed row of plates. Type 0 lists the saved stones, marks the equipped ones
 * and equips the one tapped into the chosen slot. Any other type shows the stones found in this
 * run and saves each of them. Closing goes back to the home stone window, the clear buttons or the
 * game over window, depending on type and step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MaterialWindow : MonoBehaviour {
	public SettingManerger setting;
	public Text titleText;
	public GameObject[] plate;
	public Image[] plateImage;
	public Text[] plateText;
	int slot;
	int type;

	//type 0:装備する魔石を選ぶ(slot) 2:今回獲得した魔石
	public void OpenWindow (int slot, int type) {
		this.slot = slot;
		this.type = type;
		gameObject.SetActive (true);
		// Plates from an earlier opening are hidden first, so no old entry stays on screen.
		for (int i = 0; i < plate.Length; i++) {
			plate [i].SetActive (false);
		}
		if (type == 0) {
			GlobalParam.windowOpenFlg [1] = true;
			titleText.text = "装備する魔石を選んでください";
			// Only as many saved stones as there are plates are shown.
			for (int i = 0; i < GetState.GetMaterialNum () && i < plate.Length; i++) {
				ShowPlate (i, GetState.MaterialIndexData (i));
				// Checks all 5 stone slots, not only the unlocked ones.
				for (int j = 0; j < 5; j++) {
					if (PlayerPrefs.GetInt ("EpuipeMaterial_" + j, -1) == i) {
						plateText [i].text += "\n装備中";
					}
				}
			}
		} else {
			titleText.text = "獲得した魔石";
			List<int[]> list = GetState.getMaterialDataList;
			for (int i = 0; i < list.Count; i++) {
				// Stones past the last plate are not shown but are still saved.
				if (i < plate.Length) {
					ShowPlate (i, list [i]);
				}
				// Adds the stone to the saved stones, where it gets the next number.
				GetState.AddMaterial (list [i]);
			}
		}
	}

	void ShowPlate (int i, int[] data) {
		plate [i].SetActive (true);
		plateImage [i].sprite = setting.MaterialAtlas.sprite [data [0]];
		plateImage [i].color = setting.reartyColor [data [4]];
		plateText [i].text = setting.reartyText [data [4]] + " Lv." + data [7] + " " + ItemData.MaterialNameJp [data [0]] + "\n" + AbirtyText.BuildAbirtyText (data [1], data [2]);
	}

	//魔石を選んで装備する（-1で外す）
	public void SelectMaterial (int index) {
		if (type == 0) {
			// The stone is first taken out of any slot it sits in, so it is never equipped twice.
			for (int i = 0; i < 5; i++) {
				if (PlayerPrefs.GetInt ("EpuipeMaterial_" + i) == index) {
					PlayerPrefs.SetInt ("EpuipeMaterial_" + i, -1);
				}
			}
			PlayerPrefs.SetInt ("EpuipeMaterial_" + slot, index);
			// Rebuilds the stone sum so the new effect counts at once.
			GetState.GetPlayerStatsu ();
			CloseButton ();
		}
	}

	public void CloseButton () {
		setting.soundController.SoundPlay (2);
		gameObject.SetActive (false);
		if (type == 0) {
			GlobalParam.windowOpenFlg [1] = false;
			setting.homeControoler.materialEqipeWindow.ShowMaterialWindow ();
		} else if (GlobalParam.nowStep == GlobalParam.STEP.GAMECLEAR) {
			setting.gameControoler.ShowGameClearButton ();
		} else {
			setting.gameControoler.ShowGameOverWindow ();
		}
	}
}

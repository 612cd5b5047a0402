/*
 * Renders one upgrade plate for entry id. Name and description come from PlayerData tables, the
 * saved level is read from PlayerPrefs under "DemonPower" plus id, and bonusData[id, 2] serves as
 * the level cap. ShowPlate sets the button state, so it must run before the plate is clicked;
 * DemonsBonusWindow calls it for each plate when the window opens. Button then asks the home
 * controller for a confirmation window that carries id and the current cost.
 */
using UnityEngine;
using UnityEngine.UI;
public class DemonsBonusPlate : MonoBehaviour {
	public int id;
	public Text[]text;
	public SettingManerger setting;
	public UnityEngine.UI.Button button;


	public void ShowPlate(){

		text [0].text = PlayerData.bonusName [id];
		text [1].text = PlayerData.bonusText [id]+"\n\n";
		// Progress reads as level over cap, for example "3/10".
		text [3].text = PlayerPrefs.GetInt ("DemonPower" + id) + "/" + PlayerData.bonusData [id, 2];

		// Each case appends the effect value. Below the cap it shows the current and next values
		// as "a → b"; at the cap it shows only the current value. Case 0 at level 3 shows "4 → 5".
		switch (id) {
		case 0:
			if (PlayerData.bonusData [id, 2] > PlayerPrefs.GetInt ("DemonPower" + id)) {
				text [1].text += "<color=#ffee88>" + (PlayerPrefs.GetInt ("DemonPower" + 0) + 1) + "</color> → <color=#ffee88>" + (PlayerPrefs.GetInt ("DemonPower" + 0) + 2) + "</color>";
			} else {
				text [1].text += "<color=#ffee88>" + (PlayerPrefs.GetInt ("DemonPower" + 0) + 1) + "</color>";

			}
			break;
		case 1:
			if (PlayerData.bonusData [id, 2] > PlayerPrefs.GetInt ("DemonPower" + id)) {
				text [1].text += "<color=#ffee88>" + (PlayerPrefs.GetInt ("DemonPower" + 1) + 1) + "</color> → <color=#ffee88>" + (PlayerPrefs.GetInt ("DemonPower" + 1) + 2) + "</color>";
			} else {
				text [1].text += "<color=#ffee88>" + (PlayerPrefs.GetInt ("DemonPower" + 1) + 1) + "</color>";

			}
			break;
		// Cases 2 and 5 add 10 to the level, so level 3 shows "13 → 14".
		case 2:
			if (PlayerData.bonusData [id, 2] > PlayerPrefs.GetInt ("DemonPower" + id)) {
				text [1].text += "<color=#ffee88>" + (PlayerPrefs.GetInt ("DemonPower" + 2)+10) + "</color> → <color=#ffee88>" + (PlayerPrefs.GetInt ("DemonPower" + 2) + 11) + "</color>";
			} else {
				text [1].text += "<color=#ffee88>" + (PlayerPrefs.GetInt ("DemonPower" + 2)+10) + "</color>";

			}
			break;

		// Cases 3 and 6 get the bonus from GetState, once for the current level and once for the
		// level after it.
		case 3:
			if (PlayerData.bonusData [id, 2] > PlayerPrefs.GetInt ("DemonPower" + id)) {
				text [1].text += "<color=#ffee88>+" + GetState.GetWeaponDemonPowerBunas(PlayerPrefs.GetInt ("DemonPower" + 3)) + "</color> → <color=#ffee88>+" + GetState.GetWeaponDemonPowerBunas(PlayerPrefs.GetInt ("DemonPower" + 3) + 1)  + "</color>";
			} else {
				text [1].text += "<color=#ffee88>+" + GetState.GetWeaponDemonPowerBunas(PlayerPrefs.GetInt ("DemonPower" + 3)) + "</color>";

			}
			break;
		// Five percent per level, so level 3 shows "15%UP → 20%UP". Case 8 uses ten percent per
		// level.
		case 4:
			if (PlayerData.bonusData [id, 2] > PlayerPrefs.GetInt ("DemonPower" + id)) {
				text [1].text += "<color=#ffee88>" + PlayerPrefs.GetInt ("DemonPower" + 4)*5 + "%UP</color> → <color=#ffee88>" + (PlayerPrefs.GetInt ("DemonPower" + 4) + 1)*5+ "%UP</color>";
			} else {
				text [1].text += "<color=#ffee88>" + PlayerPrefs.GetInt ("DemonPower" + 4)*5+ "%UP</color>";

			}
			break;
		case 5:
			if (PlayerData.bonusData [id, 2] > PlayerPrefs.GetInt ("DemonPower" + id)) {
				text [1].text += "<color=#ffee88>" + (PlayerPrefs.GetInt ("DemonPower" + 5)+10) + "</color> → <color=#ffee88>" + (PlayerPrefs.GetInt ("DemonPower" + 5) + 11) + "</color>";
			} else {
				text [1].text += "<color=#ffee88>" + (PlayerPrefs.GetInt ("DemonPower" + 5)+10) + "</color>";

			}
			break;
		case 6:
			if (PlayerData.bonusData [id, 2] > PlayerPrefs.GetInt ("DemonPower" + id)) {
				text [1].text += "<color=#ffee88>+" + GetState.GetMagicDemonPowerBunas(PlayerPrefs.GetInt ("DemonPower" + 6)) + "</color> → <color=#ffee88>+" + GetState.GetMagicDemonPowerBunas(PlayerPrefs.GetInt ("DemonPower" + 6) + 1)  + "</color>";
			} else {
				text [1].text += "<color=#ffee88>+" + GetState.GetMagicDemonPowerBunas(PlayerPrefs.GetInt ("DemonPower" + 6)) + "</color>";

			}
			break;
		// Case 7 shows the raw level.
		case 7:
			if (PlayerData.bonusData [id, 2] > PlayerPrefs.GetInt ("DemonPower" + id)) {
				text [1].text += "<color=#ffee88>" + PlayerPrefs.GetInt ("DemonPower" + 7)  + "</color> → <color=#ffee88>" + (PlayerPrefs.GetInt ("DemonPower" + 7) + 1)+ "</color>";
			} else {
				text [1].text += "<color=#ffee88>" + PlayerPrefs.GetInt ("DemonPower" + 7) + "</color>";

			}
			break;
		case 8:
			if (PlayerData.bonusData [id, 2] > PlayerPrefs.GetInt ("DemonPower" + id)) {
				text [1].text += "<color=#ffee88>" + PlayerPrefs.GetInt ("DemonPower" + 8)*10 + "%UP</color> → <color=#ffee88>" + (PlayerPrefs.GetInt ("DemonPower" + 8) + 1)*10 + "%UP</color>";
			} else {
				text [1].text += "<color=#ffee88>" + PlayerPrefs.GetInt ("DemonPower" + 8)*10+ "%UP</color>";

			}
			break;
		}
		text [2].text = GetState.NeedDemonPower (id).ToString ();
			// A cap of -1 keeps the button enabled. The effect text above then shows only the
			// current value, because -1 is not above a saved level of zero or more.
			if (PlayerData.bonusData [id, 2] > PlayerPrefs.GetInt ("DemonPower" + id) || PlayerData.bonusData [id, 2] == -1) {
			button.enabled = true;
			button.GetComponent<Image> ().color = setting.ButtonColor [0];
		} else {
				// At the cap the cost becomes "-", the button is disabled and greyed with
				// ButtonColor[1], and its label changes to a cannot-upgrade message.
				button.enabled = false ;
			text [2].text = "-";
			button.GetComponent<Image> ().color = setting.ButtonColor [1];
			button.GetComponentInChildren<Text> ().text = "これ以上\n強化できません";
		}
	}

	/// <summary>
	/// Clears windowOpenFlg[0], then opens confirmation window kind 2 with id and a freshly
	/// computed cost, not the displayed text.
	/// </summary>
	public void Button(){
		GlobalParam.windowOpenFlg [0] = false;
		setting.homeControoler.OpenYesNoWindow (2, id, GetState.NeedDemonPower (id));
	}
}

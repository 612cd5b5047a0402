/*
 * One confirmation window serves five requests, chosen by type: getting an ability, moving to an
 * area, strengthening at the blood altar, starting a stage, and giving up. ShowYesNoWindow stores
 * the type and two parameters and builds the question. YesButton then pays and acts on them, and
 * NoButton closes the window and returns to the screen it came from. The question is kept so a
 * refusal, such as full slots or too few souls, can be appended below it while the window stays
 * open.
 */
using UnityEngine;
using UnityEngine.UI;

// はい/いいえの確認
//type 0:アビリティ獲得 1:エリア移動 2:血の祭壇 3:ステージ開始 4:ポーズ
public class YesNoButtonControoler : MonoBehaviour {
	public SettingManerger setting;
	public GameObject window;
	public Text text;
	int type;
	/// <summary>
	/// The parameters depend on the type: for types 1 and 3 they are the stage index and area
	/// index, and for type 2 they are the bonus index and blood-point cost. Types 0 and 4 do not
	/// use them.
	/// </summary>
	int param1;
	int param2;
	string question;

	public void ShowYesNoWindow (int type, int param1, int param2) {
		this.type = type;
		this.param1 = param1;
		this.param2 = param2;
		switch (type) {
		case 0:
			if (PlayerPrefs.GetInt ("ParkGatyaTcikets") > 0) {
				question = "チケットを1枚使って\nアビリティを獲得しますか？\n所持チケット " + PlayerPrefs.GetInt ("ParkGatyaTcikets") + "枚";
			} else {
				question = "ソウル " + GetState.GetNeedGatyaSoul () + " を使って\nアビリティを獲得しますか？\n所持ソウル " + GlobalParam.haveSoul;
			}
			break;
		case 1:
		case 3:
			// For example, param1 2 and param2 1 read as "3 - 2". Type 3 always asks for the
			// stage's first area, "3 - 1".
			question = GameData.AreaName [param1] + "\n" + (param1 + 1) + " - " + (type == 3 ? 1 : param2 + 1) + " へ向かいますか？";
			break;
		case 2:
			question = PlayerData.bonusName [param1] + " を強化しますか？\n必要ブラッドポイント " + param2 + "\n所持ブラッドポイント " + PlayerPrefs.GetInt ("HaveDemonPower");
			break;
		case 4:
			question = "ゲームを諦めますか？\n（ゲームオーバーになります）";
			break;
		}
		text.text = question;
		window.SetActive (true);
	}

	public void CloseYesNoWindow () {
		window.SetActive (false);
	}

	public void YesButton () {
		setting.soundController.SoundPlay (SoundData.ClickSound);
		switch (type) {
		case 0:
			//所持枠が空いていなければ獲得しない
			if (setting.homeControoler.skillGatyaWindow.FreeSlot () < 0) {
				text.text = question + "\nアビリティの所持枠がいっぱいです";
				return;
			}
			int tickets = PlayerPrefs.GetInt ("ParkGatyaTcikets");
			// A ticket is spent first; souls are paid only when no ticket is left.
			if (tickets > 0) {
				PlayerPrefs.SetInt ("ParkGatyaTcikets", tickets - 1);
			} else if (GlobalParam.haveSoul >= GetState.GetNeedGatyaSoul ()) {
				GlobalParam.haveSoul -= GetState.GetNeedGatyaSoul ();
				PlayerPrefs.SetInt ("HaveSoul", GlobalParam.haveSoul);
			} else {
				text.text = question + "\nソウルが足りません";
				return;
			}
			PlayerPrefs.SetInt ("GatyaCount", PlayerPrefs.GetInt ("GatyaCount") + 1);
			//チケットのバッジ
			tickets = PlayerPrefs.GetInt ("ParkGatyaTcikets");
			setting.homeControoler.bage [0].SetActive (tickets > 0);
			setting.homeControoler.bageText [0].text = tickets.ToString ();
			setting.homeControoler.CloseYesNoWindow ();
			setting.homeControoler.OpenGatyaWindow ();
			break;
		case 1:
		case 3:
			GlobalParam.stageNum = param1;
			// A stage start always begins at area 0, while an area move goes to param2.
			GlobalParam.stageAreaNum = type == 3 ? 0 : param2;
			CloseYesNoWindow ();
			if (setting.homeControoler != null) {
				setting.homeControoler.AreaMoveAnimation ();
			} else {
				setting.battleViwe.AreaMoveAnimation ();
			}
			// Main is loaded 2.5 seconds later, so the area-move animation plays first.
			Invoke ("MoveMain", 2.5f);
			break;
		case 2:
			// When points are short, nothing is paid; the message is appended and the window stays
			// open.
			if (PlayerPrefs.GetInt ("HaveDemonPower") < param2) {
				text.text = question + "\nブラッドポイントが足りません";
				return;
			}
			PlayerPrefs.SetInt ("HaveDemonPower", PlayerPrefs.GetInt ("HaveDemonPower") - param2);
			PlayerPrefs.SetInt ("DemonPower" + param1, PlayerPrefs.GetInt ("DemonPower" + param1) + 1);
			GetState.GetPlayerStatsu ();
			CloseYesNoWindow ();
			setting.homeControoler.demonsBonusWindow.OpenWindow ();
			break;
		case 4:
			CloseYesNoWindow ();
			setting.gameControoler.CloseStopButton ();
			// The pause is closed first, and then the game-over step is requested.
			GlobalParam.nextStep = GlobalParam.STEP.GAMEOVER;
			break;
		}
	}

	public void NoButton () {
		setting.soundController.SoundPlay (2);
		switch (type) {
		case 2:
			//血の祭壇は開いたまま
			CloseYesNoWindow ();
			break;
		case 4:
			CloseYesNoWindow ();
			setting.gameControoler.CloseStopButton ();
			break;
		// This covers types 0, 1 and 3. At home, the home controller closes the window, and a
		// refused ability purchase shows an ad. In battle, the dungeon window is reopened.
		default:
			if (setting.homeControoler != null) {
				setting.homeControoler.CloseYesNoWindow ();
				if (type == 0) {
					setting.aDController.ShowAd ();
				}
			} else {
				CloseYesNoWindow ();
				setting.gameControoler.dungeonControoler.OpenDungeonWindow ();
			}
			break;
		}
	}

	void MoveMain () {
		Application.LoadLevel ("Main");
	}
}

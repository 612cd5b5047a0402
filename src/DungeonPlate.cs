/*
 * Drives one dungeon entry. ShowPlate stores the index, sets the button through CheckEnable, then
 * fills the texts in one of two layouts. The stage-select layout (stargFlg) shows best time and
 * reward count; the area layout shows the unlock condition. GameStartButton later uses the stored
 * index to launch the chosen run.
 */
using UnityEngine;
using UnityEngine.UI;

public class DungeonPlate : MonoBehaviour {
	public UnityEngine.UI.Button button;
	public Image buttonImage;
	public SettingManerger setting;
	public Text[]text;
	/// <summary>
	/// DungeonControoler sets this when no clearTime is saved. It selects both the layout and the
	/// launch path.
	/// </summary>
	public bool stargFlg;
	public GameObject[]textObj;
	int index;


	public void ShowPlate (int num) {
		index = num;
		if(CheckEnable(num)){
			button.enabled = true;
			buttonImage.color = setting.ButtonColor [0];
		}else{
			button.enabled = false;
			buttonImage.color = setting.ButtonColor [1];
		}

		if(stargFlg){
			text [0].text = StageNumText(num);
			// The integers add before the string is joined: stageNum 0 and num 2 give "3 - 1".
			text [1].text = (GlobalParam.stageNum+1)+num + " - 1";
			textObj [0].SetActive (false);
			textObj [1].SetActive (true);
			textObj [2].SetActive (true);
			textObj [3].SetActive (false);
			float time = PlayerPrefs.GetFloat("BestClearTime"+num);
			// Seconds keep their hundredths, so 75.3 reads "01:15.30".
			text [2].text = Mathf.Floor(time/60).ToString("00")+":"+(time%60).ToString("F2");
			text [3].text = GetRewordText (num);
		}else{
			text [0].text = StageNumText(GlobalParam.stageNum);
			// For example, stageNum 1, stageAreaNum 4 and num 0 give "2 - 5".
			text [1].text = ""+(GlobalParam.stageNum + 1)+" - "+(num + GlobalParam.stageAreaNum + 1)+"";
			text [4].text = OpenOrderText (num);			
			// This reads button.enabled as set at the start of this call. Unlocked plates show
			// textObj[3]; locked plates show textObj[0].
			if(button.enabled){
				textObj [0].SetActive (false);
				textObj [3].SetActive (true);
			}else{
				textObj [0].SetActive (true);
				textObj [3].SetActive (false);			}
			textObj [1].SetActive (false);
			textObj [2].SetActive (false);
		}
	}

	/// <summary>
	/// Plate 0 is always open. Plates 1–4 need a saved clearTime above 0 and no more than 86, 76,
	/// 68 or 60 seconds, so a clearTime of 70 opens plates 0–2. A clearTime of 0 opens every index.
	/// </summary>
	bool CheckEnable(int num){
		bool enableFlg = false;
		switch (num) {
		case 0:
			enableFlg = true;
			break;
		case 1:
			if (PlayerPrefs.GetFloat ("clearTime") <= 86 && PlayerPrefs.GetFloat ("clearTime") > 0 ) {
				enableFlg = true;
			}
			break;
		case 2:
			if (PlayerPrefs.GetFloat ("clearTime") <= 76 && PlayerPrefs.GetFloat ("clearTime") > 0 ) {
				enableFlg = true;
			}
			break;
		case 3:
			if (PlayerPrefs.GetFloat ("clearTime") <= 68 && PlayerPrefs.GetFloat ("clearTime") > 0 ) {
				enableFlg = true;
			}
			break;
		case 4:
			if (PlayerPrefs.GetFloat ("clearTime") <= 60 && PlayerPrefs.GetFloat ("clearTime") > 0 ) {
				enableFlg = true;
			}
			break;
		}
		if(PlayerPrefs.GetFloat ("clearTime") == 0){
			enableFlg = true;
		}
		return enableFlg;
	}

	string OpenOrderText(int num){
		string text = string.Empty;
		switch (num) {
		case 0:
			text = "なし";
			break;
		case 1:
			text = "前ステージを<color=#ffee88>86秒以内</color>にクリア";
			break;
		case 2:
			text = "前ステージを<color=#ffee88>76秒以内</color>にクリア";
			break;
		case 3:
			text = "前ステージを<color=#ffee88>68秒以内</color>にクリア";
			break;
		case 4:
			text = "前ステージを<color=#ffee88>60秒以内</color>にクリア";
			break;
		}
		return text;
	}

	/// <summary>
	/// Counts how many of five reward keys exist, ignoring their stored values, and returns a
	/// string such as "3/5".
	/// </summary>
	string GetRewordText(int num){
		int getNum = 0;
		for(int i = 0;i<5;i++){
			if(PlayerPrefs.HasKey("GetStgeClearReward"+num+"_"+i))
			{
				getNum++;
			}
		}
		return getNum+"/5";
	}

	/// <summary>
	/// Indices 0–3 return area names, 4 returns an unlock message, and any other index returns an
	/// empty string.
	/// </summary>
	string StageNumText(int num){
		string text = string.Empty;
		switch (num) {
		case 0:
			text = GameData.AreaName [0];
			break;
		case 1:
			text = GameData.AreaName [1];
			break;
		case 2:
			text = GameData.AreaName [2];
			break;
		case 3:
			text = GameData.AreaName [3];
			break;
		case 4:
			text = "解放条件\n前ステージを60秒以内にクリア";
			break;
		}
		return text;
	}

	/// <summary>
	/// In the Main scene it hides the dungeon window and opens confirmation kind 1. In other scenes
	/// it opens the dungeon directly: difficulty is 0 in stage-select mode, and the saved
	/// difficultLevel plus index otherwise.
	/// </summary>
	public void GameStartButton(){
		if (Application.loadedLevelName == "Main") {
			setting.gameControoler.dungeonControoler.gameObject.SetActive (false);
			setting.yesNoButtonControoler.ShowYesNoWindow (1, GlobalParam.stageNum, index+GlobalParam.stageAreaNum);
			GlobalParam.difficultLevel = PlayerPrefs.GetInt ("difficultLevel") + index;
		} else {
			if (stargFlg) {
				setting.homeControoler.OpenDungeonWindow (index, 0, stargFlg);
				GlobalParam.difficultLevel = 0;
			} else {
				setting.homeControoler.OpenDungeonWindow (GlobalParam.stageNum, index + GlobalParam.stageAreaNum, stargFlg);
				GlobalParam.difficultLevel = PlayerPrefs.GetInt ("difficultLevel") + index;
			}
		}
	}
}

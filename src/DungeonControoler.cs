/*
 * Opens the dungeon window and shows the first num DungeonPlate entries, giving each its index and
 * the shared setting. With no saved clearTime it switches the plates to stage-select mode.
 * Otherwise it also shows the last and total clear times.
 */
using UnityEngine;
using UnityEngine.UI;

public class DungeonControoler : MonoBehaviour {
	public DungeonPlate[] plate;
	public SettingManerger setting;
	public GameObject clearTimeObj;
	public GameObject totalClearTimeObj;
	public Text clearTimeText;
	public Text totalClearTimeText;
	public void OpenDungeonWindow(){
		gameObject.SetActive (true);
		// Counts the plates left in the area: stageAreaNum 7 gives 3, the stage 3 boss flag adds
		// one, and the result is capped at 5. plate must hold that many entries.
		int num = 10 - GlobalParam.stageAreaNum;
		if ( GlobalParam.stageNum == 3 && PlayerPrefs.GetInt ("LittleBossDefeatFlg") == 2) {
			num = 11 - GlobalParam.stageAreaNum;
		}
		if (num > 5) {
			num = 5;
		}
		if (PlayerPrefs.GetFloat ("clearTime") == 0) {
			num = 1+PlayerPrefs.GetInt ("StartStageNum");
		} else {
			clearTimeObj.SetActive (true);
			clearTimeText.text = PlayerPrefs.GetFloat ("clearTime").ToString("F2")+" 秒";
			totalClearTimeObj.SetActive (true);
			totalClearTimeText.text = Mathf.Floor( PlayerPrefs.GetFloat ("TotalGameTime")/60).ToString("00")+":"+( PlayerPrefs.GetFloat ("TotalGameTime")% 60).ToString("F2")+" 秒";
		}
			for (int i = 0; i < num; i++) {
				plate [i].gameObject.SetActive (true);
				plate [i].setting = setting;
				if (PlayerPrefs.GetFloat ("clearTime") == 0) {
					plate [i].stargFlg = true;
				}
				plate [i].ShowPlate (i);
			}
	}

}

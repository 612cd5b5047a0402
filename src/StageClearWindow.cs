using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown when a stage's last area is cleared: the total time, the time rewards it earned and
/// the blood points; closing saves them and ends the run.
/// </summary>
public class StageClearWindow : MonoBehaviour {

	public SettingManerger setting;
	public Text timeText;
	public Text[] rewardText;
	public Text pointText;

	// 報酬iはトータルタイムがこの秒数以内で獲得
	int[] rewardTime = { 1800, 1200, 900, 750, 600 };
	int point;
	bool closeFlg;

	public void OpenWindow(){
		gameObject.SetActive(true);
		float time = GlobalParam.totalGameTime;
		timeText.text = Mathf.Floor(time / 60).ToString("00") + ":" + Mathf.Floor(time % 60).ToString("00");
		point = GetState.GetDemonPoint();
		for(int i = 0; i < rewardTime.Length;i++){
			bool get = time <= rewardTime[i];
			rewardText[i].text = (rewardTime[i] / 60) + "分以内にクリア " + (get ? "獲得 +50" : "-");
			if(get){
				point += 50;
			}
		}
		pointText.text = "+" + point;
	}

	public void CloseButton(){
		if(closeFlg){
			return;
		}
		closeFlg = true;
		for(int i = 0; i < rewardTime.Length;i++){
			if(GlobalParam.totalGameTime <= rewardTime[i]){
				PlayerPrefs.SetInt("GetStgeClearReward" + GlobalParam.stageNum + "_" + i,1);
			}
		}
		PlayerPrefs.SetInt("HaveDemonPower",PlayerPrefs.GetInt("HaveDemonPower") + point);
		// 次のステージから始められる（あるステージまで）
		int next = Mathf.Min(GlobalParam.stageNum + 1,GameData.AreaName.Length - 1);
		PlayerPrefs.SetInt("StartStageNum",Mathf.Max(PlayerPrefs.GetInt("StartStageNum"),next));
		PlayerPrefs.SetInt("GameDataDellFlg",1);
		setting.soundController.SoundPlay(SoundData.LvupSound);
		gameObject.SetActive(false);
		setting.gameControoler.BackHomeButton();
	}
}

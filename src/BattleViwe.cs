using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle screen: times, the run's souls, the big START / CLEAR / GAME OVER text and the
/// area move animation.
/// </summary>
public class BattleViwe : MonoBehaviour {

	public SettingManerger setting;
	public Text totalGameTimeText;
	public Text distanceText;
	public Text soulText;
	public Text gameText;
	public GameObject areaMoveEff;
	public int getSoulNum;
	// 0 通常 1 クリティカル 2 パリィ
	public Color[] damageTextColor = new Color[]{ new Color (1f, 1f, 1f, 1f), new Color (1f, 0.9f, 0.2f, 1f), new Color (0.3f, 0.9f, 1f, 1f) };

	string[] gameTextJP = { "START", "CLEAR", "GAME OVER" };

	void Start () {
		getSoulNum = GlobalParam.haveSoul;
	}

	void Update () {
		soulText.text = getSoulNum.ToString();
	}

	// 0 開始 1 クリア 2 ゲームオーバー
	public void StartShowGameText(int type){
		gameText.text = gameTextJP[type];
		gameText.gameObject.SetActive(true);
		CancelInvoke("HideGameText");
		Invoke("HideGameText",2f);
	}
	void HideGameText(){
		gameText.gameObject.SetActive(false);
	}

	public void AreaMoveAnimation(){
		setting.playerScript.animator.PlayInFixedTime("MagicAnimationStart",-1);
		areaMoveEff.SetActive(true);
		setting.soundController.SoundPlay(23);
	}
}

/*
 * Shows the banner as soon as the object starts and runs the rewarded video. When the video
 * finishes, it either gives the login bonus once more or revives the player from game over. A
 * skipped or failed video gives nothing.
 */
using System;
using UnityEngine;

// 広告（バナーと動画）
public class ADController : MonoBehaviour {
	public SettingManerger setting;
	public UnityAdsButton unityAdsButton;

	void Start () {
		ShowAd ();
	}

	public void HideAd () {
		AdNetwork.HideBanner ();
	}

	public void ShowAd () {
		AdNetwork.ShowBanner ();
	}

	//動画広告を見る
	public void ShowAdMoviewButton () {
		AdNetwork.ShowRewardedVideo (EndMoview);
	}

	void EndMoview (bool finished) {
		if (!finished) {
			return;
		}
		// The login flag is cleared first, so a later video goes to the game over branch. The
		// revive stores the current time in ticks.
		if (GlobalParam.loginAdButton) {
			//ログインボーナスをもう一度
			GlobalParam.loginAdButton = false;
			setting.homeControoler.SendMessage ("GetLoginBunas");
		} else {
			//ゲームオーバーからの復活
			PlayerPrefs.SetString ("GameOverAdButtonTime", DateTime.Now.Ticks.ToString ());
			setting.gameControoler.RetryButton ();
		}
	}
}

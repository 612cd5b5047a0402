/*
 * Asks for a review. Showing saves ReviewWindowFlg and marks the home window open; both buttons
 * close it and clear that mark. ReviewButton opens the review page before closing.
 */
using UnityEngine;

// レビューのお願い
public class ScialWindow : MonoBehaviour {
	public SettingManerger setting;

	//一度だけ表示する
	public void ShowReviewWindow () {
		PlayerPrefs.SetInt ("ReviewWindowFlg", 1);
		GlobalParam.windowOpenFlg [0] = true;
	}

	public void ReviewButton () {
		Application.OpenURL ("https://gamestudio.example/review");
		CloseButton ();
	}

	public void CloseButton () {
		setting.soundController.SoundPlay (2);
		GlobalParam.windowOpenFlg [0] = false;
		gameObject.SetActive (false);
	}
}

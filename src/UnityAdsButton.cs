/*
 * The game-over revival ad is offered only when a video is ready and GameOverAdButtonTime was
 * never saved.
 */
using UnityEngine;

public class UnityAdsButton : MonoBehaviour {

	//動画が見られて、まだ復活に使っていない時
	public bool CheckGameOverAdButton () {
		return AdNetwork.IsVideoReady () && !PlayerPrefs.HasKey ("GameOverAdButtonTime");
	}
}

/*
 * Plays numbered sound effects through one shared AudioSource at the saved SE volume, and stops
 * the object tagged BGMObj.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	public AudioSource audioSource;
	public AudioClip[] clip;

	//効果音をSEの音量で鳴らす
	public void SoundPlay (int id) {
		// An unsaved SE volume counts as 100, which gives full volume 1.0.
		audioSource.volume = PlayerPrefs.GetFloat ("SEVol", 100f) / 100f;
		audioSource.PlayOneShot (clip [id]);
	}

	//BGMを止める
	public void CallBGMStop () {
		GameObject bgm = GameObject.FindWithTag ("BGMObj");
		if (bgm != null) {
			bgm.GetComponent<AudioSource> ().Stop ();
		}
	}
}

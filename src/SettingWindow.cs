/*
 * Keeps the BGM and SE sliders and their saved volumes in PlayerPrefs in step. It applies the
 * saved values, divided by 100, to the AudioSource of the object tagged BGMObj and to the shared
 * SE source. It also leads to the button-layout scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingWindow : MonoBehaviour {
	public SettingManerger setting;
	public Slider bgmSlider;
	public Slider seSlider;

	//保存した音量を反映する
	public void LoadSetting () {
		// GetFloat gives 0 for a key never saved, so both sliders start at silence until a volume
		// is stored, unlike SoundPlay, which treats an unsaved SE volume as 100.
		bgmSlider.value = PlayerPrefs.GetFloat ("BGMVol");
		seSlider.value = PlayerPrefs.GetFloat ("SEVol");
		SetVolume ();
	}

	//BGMスライダー
	public void ChangeBGMVol (float vol) {
		bgmSlider.value = vol;
		PlayerPrefs.SetFloat ("BGMVol", vol);
		SetVolume ();
	}

	//SEスライダー
	public void ChangeSEVol (float vol) {
		seSlider.value = vol;
		PlayerPrefs.SetFloat ("SEVol", vol);
		SetVolume ();
	}

	void SetVolume () {
		GameObject bgm = GameObject.FindWithTag ("BGMObj");
		if (bgm != null) {
			// For example, a stored 80 becomes a volume of 0.8. The BGM object may not exist in
			// this scene, hence the null check.
			bgm.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("BGMVol") / 100f;
		}
		setting.soundController.audioSource.volume = PlayerPrefs.GetFloat ("SEVol") / 100f;
	}

	//ボタン配置設定へ
	public void ButtonSettingButton () {
		setting.soundController.SoundPlay (SoundData.ClickSound);
		Application.LoadLevel ("ButtonSetting");
	}
}

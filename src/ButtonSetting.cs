/*
 * Lets the player drag on-screen buttons to new positions and stores them in PlayerPrefs under X,
 * Y and Z keys per button index. Start records the scene layout as defaults, and SetButton picks
 * which button drag events move. EndSetting and ResetSetting open one shared confirm window, and
 * YesButton uses its type to either save and go Home or delete the saved keys.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSetting : MonoBehaviour {

	public GameObject[] Button;

	public GameObject backFeed;
	public SoundController soundController;

	/// <summary>
	/// True after SetButton until EndSetButton; while set, every drag event moves
	/// Button[moveTarget].
	/// </summary>
	private bool ButtonMoveFlg;
	private int moveTarget;
	public GameObject yesNoWindow;
	public Text yesNowindowText;

	//0:セッティング終了 1:リセット
	private int yesNoWindowType;

	/// <summary>
	/// Scene positions captured in Start; ShowButton falls back to them when a button's saved X key
	/// is missing.
	/// </summary>
	private Vector3[] defaltButtonPos = new Vector3[5];

	void OnEnable () {
		IT_Gesture.onDraggingE += OnSwipe;
	}
	
	void OnDisable () {
		IT_Gesture.onDraggingE -= OnSwipe;
	}
	
	// Use this for initialization
	void Start () {
	
		for(int i = 0 ; i < Button.Length ; i++){
			defaltButtonPos[i] = Button[i].transform.position;

			// Only absent keys are seeded, so positions saved in an earlier session survive and a
			// first run stores the scene layout.
			if(!PlayerPrefs.HasKey ("ButtonPos"+i+"_X")){
				PlayerPrefs.SetFloat ("ButtonPos"+i+"_X", defaltButtonPos[i].x);
			}
			if(!PlayerPrefs.HasKey ("ButtonPos"+i+"_Y")){
				PlayerPrefs.SetFloat ("ButtonPos"+i+"_Y", defaltButtonPos[i].y);
			}
			if(!PlayerPrefs.HasKey ("ButtonPos"+i+"_Z")){
				PlayerPrefs.SetFloat ("ButtonPos"+i+"_Z", defaltButtonPos[i].z);
			}
		}

		ShowButton ();
	}

	//ボタン配置をセットする(保存していたボタン配置を使用する)
	public void ShowButton(){
		for(int i = 0; i < Button.Length ; i++){
			// Only the X key is checked; Y and Z are read on the assumption that they were written
			// together with it.
			if(PlayerPrefs.HasKey ("ButtonPos"+i+"_X")){
				Button[i].transform.position = new Vector3(	PlayerPrefs.GetFloat ("ButtonPos"+i+"_X"),
				                                           PlayerPrefs.GetFloat ("ButtonPos"+i+"_Y"),
				                                           PlayerPrefs.GetFloat ("ButtonPos"+i+"_Z"));
			}else{
				Button[i].transform.position = defaltButtonPos[i];
			}
		}
	}

	//指定したボタンの配置設定を開始する
	public void SetButton(int buttonID){
		// Ignored while the confirm window is open, so a new drag target can't be picked while a
		// choice is pending.
		if(!yesNoWindow.activeSelf){

			soundController.SoundPlay (SoundData.ClickSound);

			ButtonMoveFlg = true;
			moveTarget = buttonID;
		}
	}

	//ボタンの位置設定終了
	public void EndSetButton(){
		ButtonMoveFlg = false;
	}

	private void OnSwipe (DragInfo sw) {
		if(ButtonMoveFlg){
			soundController.SoundPlay (SoundData.ClickSound);
			Button[moveTarget].transform.position = sw.pos;
		}

	}

	//調整終了（適応か否か確認する）
	public void EndSetting(){
		soundController.SoundPlay (SoundData.ClickSound);
		yesNoWindow.SetActive (true);
		yesNowindowText.text = "変更したボタン配置を適応しますか？";
		yesNoWindowType = 0;
	}

	//リセットする（デフォルトの配置に戻すか否か確認）
	public void ResetSetting(){
		soundController.SoundPlay (SoundData.ClickSound);
		yesNoWindow.SetActive (true);
		yesNowindowText.text = "デフォルトのボタン配置に戻しますか？";
		yesNoWindowType = 1;
	}

	public void YesButton(){
		soundController.SoundPlay (SoundData.ClickSound);
		// 0 comes from EndSetting; any other value comes from ResetSetting.
		if(yesNoWindowType == 0){
			EndSettingDo();
		}else{
			Doreset();
		}
	}

	public void NoButton(){
		soundController.SoundPlay (SoundData.ClickSound);
		yesNoWindow.SetActive (false);
	}

	//ボタン設定を保存する
	private void EndSettingDo(){

		for(int i = 0; i < Button.Length ; i++){
			PlayerPrefs.SetFloat ("ButtonPos"+i+"_X", Button[i].transform.position.x);
			PlayerPrefs.SetFloat ("ButtonPos"+i+"_Y", Button[i].transform.position.y);
			PlayerPrefs.SetFloat ("ButtonPos"+i+"_Z", Button[i].transform.position.z);
		}

		yesNoWindow.SetActive (false);
		backFeed.SetActive (true);

		// The half-second delay keeps backFeed visible before the Home scene loads.
		Invoke ("GoHome", 0.5f);
	}

	//ボタン位置設定リセット（デフォルトの配置に戻す）
	private void Doreset(){
		yesNoWindow.SetActive (false);
		for(int i = 0; i < Button.Length ; i++){
			PlayerPrefs.DeleteKey ("ButtonPos"+i+"_X");
			PlayerPrefs.DeleteKey ("ButtonPos"+i+"_Y");
			PlayerPrefs.DeleteKey ("ButtonPos"+i+"_Z");
		}

		// With the keys deleted, ShowButton takes its fallback branch and restores
		// defaltButtonPos; the keys are written again on the next save or Start.
		ShowButton ();
	}

	private void GoHome(){
		Application.LoadLevel ("Home");
	}
}

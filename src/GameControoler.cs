/*
 * Drives one run as a state machine on GlobalParam.nowStep and nextStep. When nextStep is NONE,
 * Update does the per-frame work of the current step. Otherwise it performs that step's one-time
 * entry actions and then commits the change. A run goes from standby to game and then to clear or
 * over, and after gameOrverTime the result, clear or game-over window is shown. Progress, times
 * and soul counts are saved to PlayerPrefs. The button handlers switch scenes through Invoke
 * chains that play the black fade first, and StopButton and CloseStopButton pause and resume the
 * run as a pair.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class GameControoler : MonoBehaviour {

	public SettingManerger setting;

	float addTime = 0f;

	bool gameClearFlg;
	bool stageClearFlg;

	private float gameOrverTime = 2f;

	public GameObject[] Button;

	public MaterialWindow materialWindow;
	public GameOverWindow gameOverWindow;
	public GameObject gameClearObj;
	public StageClearWindow stageClearWindow;
	public GameObject nextStageButton;
	public DungeonControoler dungeonControoler;

	public Vector2 playerPastTimePos;

	float addTimeScalTime;

	bool endingFlg;

	public GameObject rezarectEff;
	float tmpTimeScal;

	public YesNoButtonControoler yesNoButtonControoler;
	GlobalParam.STEP tmpStep;

	// Use this for initialization
	void Awake () {
		// Setting nextStep here makes the first Update run the standby entry, which shows game
		// text 0.
		GlobalParam.nextStep = GlobalParam.STEP.GAMESTANDBY;
		ResetGameData();
		GetGameData();
		// PlayerPrefs.GetInt returns 0 for a missing key, so a new player sees tutorial 1 after
		// one second.
		if(PlayerPrefs.GetInt("TrainingTyutorealFlg1") == 0){
			Invoke("CallTyutoreal1",1f);
		}else if(PlayerPrefs.GetInt("TrainingTyutorealFlg11") != 0 && PlayerPrefs.GetInt("TrainingTyutorealFlg13") == 0){
			Invoke("CallTyutoreal13",1f);
		}
	for(int i = 0; i < Button.Length;i++){
			// Only the X key is checked, so the matching Y and Z keys are expected to be saved
			// along with it.
			if(PlayerPrefs.HasKey("ButtonPos" + i + "_X")){
				Button[i].transform.position = new Vector3(PlayerPrefs.GetFloat("ButtonPos" + i + "_X"),PlayerPrefs.GetFloat("ButtonPos" + i + "_Y"),PlayerPrefs.GetFloat("ButtonPos" + i + "_Z"));
			}
		}

		if(PlayerPrefs.GetInt("TrainingTyutorealFlg3") == 0){
			// Button needs at least six entries. The sixth stays hidden until tutorial 3 has been
			// seen.
			Button[5].SetActive(false);
		}
	}

	void CallTyutoreal1(){
		setting.tyutorealControoler.CallShowText(1);
	}
	void CallTyutoreal13(){
		setting.tyutorealControoler.CallShowText(13);
	}
		void CallTyutoreal12(){
			setting.tyutorealControoler.CallShowText(12);
		}

	void ResetGameData(){
		// Per-run counters start from zero, while the soul count and the total play time carry
		// over from PlayerPrefs.
		GlobalParam.haveSoul = PlayerPrefs.GetInt("HaveSoul");
		GetState.getMaterialDataList.Clear();
		GlobalParam.getMaterialCount = 0;
		GlobalParam.ATKUP = 0;
		GlobalParam.gameTime = 0f;
		GlobalParam.torejyarCount = 0;
		GlobalParam.totalGameTime = PlayerPrefs.GetFloat("TotalGameTime");
	}
	void GetGameData(){
		GlobalParam.maxDistance = 100000;
	}

	// Update is called once per frame
	void Update () {

		if(GlobalParam.nextStep == GlobalParam.STEP.NONE){
			switch(GlobalParam.nowStep){

			case GlobalParam.STEP.GAMESTANDBY:

				GlobalParam.distance = setting.playerObj.transform.position.x;
				// Times are shown as minutes and seconds. For example, 125.7 seconds shows
				// "02:05", and minutes are not capped, so 3700 seconds shows "61:40".
				setting.battleViwe.totalGameTimeText.text = Mathf.Floor(GlobalParam.totalGameTime / 60).ToString("00") + ":" + Mathf.Floor(GlobalParam.totalGameTime % 60).ToString("00");
				setting.battleViwe.distanceText.text = "0.00";

				addTime += Time.deltaTime;

				// Standby lasts just over 2 seconds of scaled time. addTime is reset so the clear
				// and over steps can count from zero.
				if(addTime > 2f){
					addTime = 0f;
					GlobalParam.nextStep = GlobalParam.STEP.GAME;
				}
				break;

			case GlobalParam.STEP.GAME:
				//胸元コーナー　重みとポーズで止めるとタイムスケールがバグるので仕方なく追加
				if(Time.timeScale != 1f){
					// Time.deltaTime is scaled, so at timeScale 0.5 it takes about 0.1 real
					// seconds to reach 0.05 and reset the scale.
					if(addTimeScalTime >= 0.05f){
						Time.timeScale = 1f;
						addTimeScalTime = 0f;
					}
					addTimeScalTime += Time.deltaTime;
				}

				GlobalParam.distance = setting.playerObj.transform.position.x;

				// The distance is clamped so it never reads past maxDistance once the clear step
				// begins.
				if(GlobalParam.distance > GlobalParam.maxDistance){
					GlobalParam.nextStep = GlobalParam.STEP.GAMECLEAR;
					GlobalParam.distance = GlobalParam.maxDistance;
				}
				GlobalParam.gameTime += Time.deltaTime;
				GlobalParam.totalGameTime += Time.deltaTime;
				setting.battleViwe.totalGameTimeText.text = Mathf.Floor(GlobalParam.totalGameTime / 60).ToString("00") + ":" + Mathf.Floor(GlobalParam.totalGameTime % 60).ToString("00");
				setting.battleViwe.distanceText.text = GlobalParam.gameTime.ToString("N2");
				break;

			case GlobalParam.STEP.GAMECLEAR:

				// gameClearFlg makes the result logic run only once. The game-over case uses the
				// same flag.
				if(!gameClearFlg){
					addTime += Time.deltaTime;
					if(addTime > gameOrverTime){
						addTime = 0f;
						gameClearFlg = true;
						// If materials were gathered, the material window opens first. Otherwise
						// the clear buttons show straight away.
						if(GlobalParam.getMaterialCount > 0){
							ShowResult();
						}
						else{
						 	ShowGameClearButton();
						}
					}
				}
				break;

			case GlobalParam.STEP.GAMEOVER:
				if(!gameClearFlg){
					addTime += Time.deltaTime;
					if(addTime > gameOrverTime){
						gameClearFlg = true;
						setting.backSeet.SetActive(true);
						if(GlobalParam.getMaterialCount > 0){
							ShowResult();
						}
						else{
							ShowGameOverWindow();
						}
					}
				}
				break;
			}
		}else{
			switch(GlobalParam.nextStep){
			case GlobalParam.STEP.GAMESTANDBY:
				setting.battleViwe.StartShowGameText(0);
				break;
			case GlobalParam.STEP.GAME:
				// The coroutine starts only on entry to GAME. It keeps looping once per second
				// after that, but it saves only while the step is GAME.
				StartCoroutine ("SaveGameTotalTime");
				break;

			case GlobalParam.STEP.GAMECLEAR:
				setting.soundController.CallBGMStop();
				setting.soundController.SoundPlay(21);
				setting.battleViwe.StartShowGameText(1);
				EnemyAllDestroy();
				PlayerPrefs.SetInt("HaveSoul",setting.battleViwe.getSoulNum);
				PlayerPrefs.SetFloat("clearTime",GlobalParam.gameTime);
				PlayerPrefs.SetFloat("LastClearTime",GlobalParam.totalGameTime);
				PlayerPrefs.SetInt("LastClearStage",GlobalParam.stageNum);
				PlayerPrefs.SetInt("LastClearStageArea",GlobalParam.stageAreaNum);
				PlayerPrefs.SetFloat("TotalGameTime",GlobalParam.totalGameTime);
				if(GlobalParam.stageAreaNum == 9){
					if(GlobalParam.stageNum == 3){
						PlayerPrefs.SetInt("ClearDungenNum",PlayerPrefs.GetInt("ClearDungenNum") + 1);
						PlayerPrefs.SetInt("difficultLevel",GlobalParam.difficultLevel);
						PlayerPrefs.SetInt("NowStageNum",GlobalParam.stageNum);
						PlayerPrefs.SetInt("NowStageAreaNum",GlobalParam.stageAreaNum + 1);
						GlobalParam.stageAreaNum ++;
						PlayerPrefs.SetInt("LittleBossDefeatFlg",PlayerPrefs.GetInt("LittleBossDefeatFlg") + 1);
					}else{//ステージクリア
						stageClearFlg = true;
						if(GlobalParam.extraMode){
							PlayerPrefs.SetInt("NowStageNum",PlayerPrefs.GetInt("NowStageNum") + 1);
						}
						// GetFloat returns 0 for a missing key, so the HasKey test lets the first
						// clear of a stage always save a best time.
						if(GlobalParam.totalGameTime < PlayerPrefs.GetFloat("BestClearTime" + GlobalParam.stageNum) || !PlayerPrefs.HasKey("BestClearTime" + GlobalParam.stageNum)){
							PlayerPrefs.SetFloat("BestClearTime" + GlobalParam.stageNum,GlobalParam.totalGameTime);
						}
					}
				}else if(GlobalParam.stageAreaNum == 10){
					stageClearFlg = true;
					endingFlg = true;
					if(GlobalParam.totalGameTime < PlayerPrefs.GetFloat("BestClearTime" + GlobalParam.stageNum) || !PlayerPrefs.HasKey("BestClearTime" + GlobalParam.stageNum)){
						PlayerPrefs.SetFloat("BestClearTime" + GlobalParam.stageNum,GlobalParam.totalGameTime);
					}
				}
				else{
					PlayerPrefs.SetInt("ClearDungenNum",PlayerPrefs.GetInt("ClearDungenNum") + 1);
					PlayerPrefs.SetInt("difficultLevel",GlobalParam.difficultLevel);
					PlayerPrefs.SetInt("NowStageNum",GlobalParam.stageNum);
					PlayerPrefs.SetInt("NowStageAreaNum",GlobalParam.stageAreaNum + 1);
					GlobalParam.stageAreaNum ++;
					// The flag is raised from 0 to 1 only when advancing into area 4 or beyond.
					if(GlobalParam.stageAreaNum >= 4 && PlayerPrefs.GetInt("LittleBossDefeatFlg") == 0){
						PlayerPrefs.SetInt("LittleBossDefeatFlg",PlayerPrefs.GetInt("LittleBossDefeatFlg") + 1);
					}
				}
				break;
			case GlobalParam.STEP.GAMEOVER:
				setting.soundController.SoundPlay(22);
				setting.soundController.CallBGMStop();
				setting.battleViwe.StartShowGameText(2);
				// On game over the soul count is saved and GameDataDellFlg is set to 1.
				// RetryButton sets it back to 0.
				ResetClearData();
				break;
			}
			// Committing and then clearing nextStep makes every entry action above run exactly
			// once per transition.
			GlobalParam.nowStep = GlobalParam.nextStep;
			GlobalParam.nextStep = GlobalParam.STEP.NONE;
		}
	}
	void EnemyAllDestroy(){
		GameObject[] destoyObj = GameObject.FindGameObjectsWithTag("Enemy");
		for (int i = 0;i < destoyObj.Length;i++){
			if(destoyObj[i].GetComponent<EnemyScript>() != null){
				if(!destoyObj[i].GetComponent<EnemyScript>().deadFlg){
					destoyObj[i].GetComponent<EnemyScript>().DoDead();
				}
			}else{
				// Objects tagged Enemy that have no EnemyScript are only logged by name.
				Debug.Log(destoyObj[i].name);
			}
		}
	}

	void ShowResult(){
		materialWindow.OpenWindow(-1,2);
		setting.backSeet.SetActive(true);
	}

	public void ShowGameOverWindow(){
		setting.backSeet.SetActive(true);
		// The first game over shows tutorial 3 in place of the game-over window.
		if(PlayerPrefs.GetInt("TrainingTyutorealFlg3") == 0){
			setting.tyutorealControoler.CallShowText(3);
			Debug.Log("call");
		}else{
			gameOverWindow.ShowWindow(false);
		}

	}

	public void ShowGameClearButton(){
		// stageClearFlg is set only in the area 9 branch for stages other than 3, and in the area
		// 10 branch.
		if(stageClearFlg){
			setting.backSeet.SetActive(true);
			stageClearWindow.OpenWindow();
		}
		else{
			gameClearObj.SetActive(true);
			if(PlayerPrefs.GetInt("TrainingTyutorealFlg8") == 0){
				nextStageButton.SetActive(false);
			}
		}
	} 

	public void BackHomeButton(){
		setting.backSeet.SetActive(false);
		if(GlobalParam.nowStep == GlobalParam.STEP.GAMECLEAR){
			// The ending scene plays only while EndingFlg is still 0. Otherwise the area move
			// animation runs and the home scene loads after 2.5 seconds.
			if(endingFlg && PlayerPrefs.GetInt("EndingFlg") == 0){
				Invoke("MoveEnding",1f);
			}
			else{
				setting.battleViwe.AreaMoveAnimation();
				Invoke("MoveHome",2.5f);
			}
		}else{
			Invoke("MoveHome",1f);
		}
	}

	void MoveEnding(){
		setting.blackFeed.SetActive(true);
		// The fade tween plays backwards, and the scene loads 0.5 seconds later so the fade is
		// visible.
		setting.blackFeed.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlayBackwards();
		Invoke("GoEnding",0.5f);
	}
	void GoEnding(){
		// GlobalParam is static, so this flag survives the scene load and can be read in the Event
		// scene.
		GlobalParam.endingFlg = true;
		Application.LoadLevel("Event");
	}

	void MoveHome(){
		setting.blackFeed.SetActive(true);
		setting.blackFeed.GetComponent<DG.Tweening.DOTweenAnimation>().DOPlayBackwards();
		Invoke("GoHome",0.5f);
	}
	void GoHome(){
		Application.LoadLevel("Home");
	}

	public void NextStargeButton(){
		gameClearObj.SetActive(false);
		setting.backSeet.SetActive(true);
		dungeonControoler.OpenDungeonWindow();
	}
	void MoveMain(){
		Application.LoadLevel("Main");
	}

	void ResetClearData(){
		PlayerPrefs.SetInt("HaveSoul",setting.battleViwe.getSoulNum);
		PlayerPrefs.SetInt("GameDataDellFlg",1);
	}

	IEnumerator SaveGameTotalTime(){
		while(true){
			if(GlobalParam.nowStep == GlobalParam.STEP.GAME){
				PlayerPrefs.SetFloat("TotalGameTime",GlobalParam.totalGameTime);
				// The respawn position is only updated when the player is grounded, not falling
				// and above y -1.
				if(!setting.playerScript.foolDownFlg && setting.playerScript.IsGrounded()){
					if(setting.playerScript._transForm.position.y > -1f){
						playerPastTimePos = setting.playerObj.position;
					}
				}
			}
			yield return new WaitForSeconds(1f);
		}
	}


	public void RetryButton(){
		gameOverWindow.retryWindow.SetActive(false);
		// The first retry shows tutorial 16 instead of retrying.
		if(PlayerPrefs.GetInt("TrainingTyutorealFlg16") == 0){
			setting.tyutorealControoler.CallShowText(16);
		}else{
			rezarectEff.SetActive(true);
			setting.soundController.SoundPlay(25);
			PlayerPrefs.SetInt ("GameDataDellFlg", 0);
			// This run's time is taken back out of the saved total. A total of 300 seconds with a
			// 45-second run saves 255.
			PlayerPrefs.SetFloat("TotalGameTime",GlobalParam.totalGameTime - GlobalParam.gameTime);
			Invoke("MoveHome",1f);
		}
	}
	public void OffBlackFeed(){
		setting.blackFeed.SetActive(false);
	}
	public void CloseDungeonWindow(){
		setting.backSeet.SetActive(false);
		dungeonControoler.gameObject.SetActive(false);
		gameClearObj.SetActive(true);
	}

	public void StopButton(){
		tmpTimeScal = Time.timeScale;
		Time.timeScale = 0.0f;
		tmpStep = GlobalParam.nowStep;
		// With both nowStep and nextStep NONE, Update matches no case, so the run is frozen until
		// CloseStopButton restores the saved step and time scale.
		GlobalParam.nowStep = GlobalParam.STEP.NONE;
		yesNoButtonControoler.ShowYesNoWindow(4,0,0);
	}
	public void CloseStopButton(){
		Time.timeScale = tmpTimeScal;
		GlobalParam.nowStep = tmpStep;
	}
}

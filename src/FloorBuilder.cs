/*
 * Builds a side-scrolling level out of floor prefabs loaded from Resources. Awake loads the
 * default, goal and background prefabs for GlobalParam.stageNum. It then fills one prefab array
 * per floor level from the GameData tables and builds a shuffled list saying which level each
 * floor slot uses. Finally it spawns three floors. GlobalParam.floorCount is the shared cursor: -2
 * and -1 give default floors, 0 up to maxStageNum - 1 index the shuffled list, and maxStageNum
 * gives the goal. Update spawns the next floor each time the player passes nextFloorGeneratePos,
 * then moves that mark on by floorMargin.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using GUIAnimator;

public class FloorBuilder : MonoBehaviour {

	public SettingManerger setting;
	public GameObject[] floor_Level0;
	public GameObject[] floor_Level1;
	public GameObject[] floor_Level2;
	public GameObject[] floor_Level3;
	public GameObject[] floor_Level4;
	public GameObject[] floor_Level5;
	public GameObject defaltFloor;
	public GameObject GoalFloor;
	public Transform mainCamera;
	public float floorMargin;
	public float yPos;
	public float Xpos;

	Transform _tramsform;
	float posX;
	float nextFloorGeneratePos;
	private int maxStageNum = 10;

	List<FloorDataList> getFloorDataList = new List<FloorDataList>();

	void Awake () {

		// This row index into FloorDatas adds the difficulty level to the area number.
		int stageAreanum = GlobalParam.difficultLevel + GlobalParam.stageAreaNum;
		// Starting at -2 makes the first two FloorGenerate calls place default floors behind the
		// first random one.
		GlobalParam.floorCount = -2;
		// The field's initial 10 is replaced here by the sum of this FloorDatas row. For a row of
		// {3, 2, 1}, six random floors are built and the goal sits at floorCount 6.
		maxStageNum = 0;

		defaltFloor = Resources.Load("StageObj/DefaltFloor_" + GlobalParam.stageNum) as GameObject;
		// The goal prefab's name ends with the number returned by GetBossNum.
		GoalFloor = Resources.Load("StageObj/GoalFloor_" + GlobalParam.stageNum + "_" + GetBossNum()) as GameObject;

		GameObject backgNormal = Resources.Load("StageObj/BackGround/BackBround" + GlobalParam.stageNum + "_0") as GameObject;
		GameObject backgCaves = Resources.Load("StageObj/BackGround/BackBround" + GlobalParam.stageNum + "_1") as GameObject;

		// Each background prefab needs at least two BackgroundController children. It is parented
		// to the camera so it moves with the view.
		GameObject obj = Instantiate(backgNormal);
		BackgroundController[] bkControl = obj.GetComponentsInChildren<BackgroundController>();
		bkControl[0].setting = setting;
		bkControl[1].setting = setting;
		obj.transform.parent = mainCamera;

		GameObject obj2 = Instantiate(backgCaves);
		BackgroundController[] bkControl2 = obj2.GetComponentsInChildren<BackgroundController>();
		bkControl2[0].setting = setting;
		bkControl2[1].setting = setting;
		obj2.transform.parent = mainCamera;

		// Column 6 of the stage's StageDatas row decides whether an extra stage object is added
		// under the camera.
		if(GameData.StageDatas[GlobalParam.stageNum,6] == 1){
			GameObject stageObj = Resources.Load("StageObj/StageObj/StageObj_" + GlobalParam.stageNum) as GameObject;
			GameObject stageobj = Instantiate(stageObj);
			stageobj.transform.parent = mainCamera;
		}

		// Column i of the stage's StageDatas row sets how many prefabs level i has. Columns past 5
		// fall to the default case and replace floor_Level0.
		for(int i = 0; i < GameData.FloorDatas.GetLength(1);i++){
			maxStageNum += GameData.FloorDatas[stageAreanum,i];

			GameObject[] obj_Level;
			switch(i){
			case 0:
				floor_Level0 = new GameObject[GameData.StageDatas[GlobalParam.stageNum,i]];
				obj_Level = floor_Level0;
				break;
			case 1:
				floor_Level1 = new GameObject[GameData.StageDatas[GlobalParam.stageNum,i]];
				obj_Level = floor_Level1;
				break;
			case 2:
				floor_Level2 = new GameObject[GameData.StageDatas[GlobalParam.stageNum,i]];
				obj_Level = floor_Level2;
				break;
			case 3:
				floor_Level3 = new GameObject[GameData.StageDatas[GlobalParam.stageNum,i]];
				obj_Level = floor_Level3;
				break;
			case 4:
				floor_Level4 = new GameObject[GameData.StageDatas[GlobalParam.stageNum,i]];
				obj_Level = floor_Level4;
				break;
			case 5:
				floor_Level5 = new GameObject[GameData.StageDatas[GlobalParam.stageNum,i]];
				obj_Level = floor_Level5;
				break;
			default:
				floor_Level0 = new GameObject[GameData.StageDatas[GlobalParam.stageNum,i]];
				obj_Level = floor_Level0;
				break;
			}
			for(int e = 0; e < obj_Level.Length;e++){
				// For level 2, stage 1 and prefab 3, this loads
				// "StageObj/Level2/Stage1/Ground1_2_3".
				obj_Level[e] = Resources.Load("StageObj/Level"+i+"/Stage" + GlobalParam.stageNum + "/Ground" + GlobalParam.stageNum + "_" + i + "_" + e) as GameObject;
			}
			// Level i gets as many floor slots as FloorDatas gives it in this row.
			for(int n = 0; n < GameData.FloorDatas[stageAreanum,i];n++){
				// Each entry gets a random key from 0 to 9999; sorting on it after this loop
				// shuffles the floor order.
				getFloorDataList.Add(new FloorDataList(i,Random.Range(0,10000)));
			}
		}
		getFloorDataList.Sort(FloorDataList.CompareReartyAsc);
		// These first three calls use floorCount -2, -1 and 0: two default floors and the first
		// shuffled one.
		for(int i = 0; i < 3;i++){
			FloorGenerate();
		}
	}

	void Update () {

		// posX holds the furthest x the player has reached, so walking back never triggers spawns.
		// Spawning stops once the goal has been placed and floorCount exceeds maxStageNum.
		if(posX < setting.playerObj.transform.position.x){
			if(GlobalParam.floorCount <= maxStageNum){
				posX = setting.playerObj.transform.position.x;
				// nextFloorGeneratePos starts at 0, so at most one floor is added per floorMargin
				// the player covers.
				if(setting.playerObj.transform.position.x > nextFloorGeneratePos){
					setting.floorBuilder.FloorGenerate();
					nextFloorGeneratePos += floorMargin;
				}
			}
		}
	}

	public void FloorGenerate(){
		if(GlobalParam.floorCount < 0){
			// With floorMargin 10 and Xpos 0, the two default floors land at x -20 and -10.
			Vector3 pos = new Vector3(GlobalParam.floorCount * floorMargin + Xpos,yPos,0);
			GameObject obj = Instantiate(defaltFloor,pos,defaltFloor.transform.rotation);
			obj.GetComponent<ObjGrupe>().setting = setting;
		}
		else if(GlobalParam.floorCount == maxStageNum){
			Vector3 pos = new Vector3(GlobalParam.floorCount * floorMargin + Xpos,yPos,0);
			// In area 10 the goal floor is shifted 1.35 units further right.
			if(GlobalParam.stageAreaNum == 10){
				pos = new Vector3(GlobalParam.floorCount * floorMargin + Xpos + 1.35f,yPos,0);
			}
			GameObject obj = Instantiate(GoalFloor,pos,GoalFloor.transform.rotation);
			obj.GetComponent<ObjGrupe>().setting = setting;
		}else{
			GameObject[] obj_Level;

			switch(getFloorDataList[GlobalParam.floorCount].floorID){
			case 0:
				obj_Level = floor_Level0;
				break;
			case 1:
				obj_Level = floor_Level1;
				break;
			case 2:
				obj_Level = floor_Level2;
				break;
			case 3:
				obj_Level = floor_Level3;
				break;
			case 4:
				obj_Level = floor_Level4;
				break;
			case 5:
				obj_Level = floor_Level5;
				break;
			default:
				obj_Level = floor_Level0;
				break;
			}
			
			// The level's array must not be empty. Random.Range with ints excludes its upper
			// bound, so the pick ranges from 0 to Length - 1.
			int randam = Random.Range(0,obj_Level.Length);
			Vector3 pos = new Vector3(GlobalParam.floorCount * floorMargin + Xpos,yPos,0);
			GameObject obj = Instantiate(obj_Level[randam],pos,obj_Level[randam].transform.rotation);
			obj.GetComponent<ObjGrupe>().setting = setting;
		}
		// The cursor moves forward after every spawn, whichever of the three branches ran.
		GlobalParam.floorCount++;
	}

	int GetBossNum(){
		int ret = 0;
		// The first match wins. Area 4 or above with LittleBossDefeatFlg still 0 returns 1, even
		// in areas 9 and 10; otherwise area 9 returns 2, area 10 returns 3, and any other area
		// returns 0.
		if(GlobalParam.stageAreaNum >= 4 && PlayerPrefs.GetInt("LittleBossDefeatFlg") == 0){
			ret = 1;
		}else if(GlobalParam.stageAreaNum == 9){
			ret = 2;
		}else if(GlobalParam.stageAreaNum == 10){
			ret = 3;
		}
		return ret;
	}
}

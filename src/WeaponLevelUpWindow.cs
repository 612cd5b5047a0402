/*
 * Shows the equipped weapon and magic item, each with a level-up button, and in a separate view
 * shows the equipped material slots with a summary of their effects. ShowWindow reads levels and
 * IDs from PlayerPrefs and fills the text slots. It enables each button only when the level is
 * below its cap and GlobalParam.haveSoul covers the cost, and it stores that cost in needSoul or
 * needMagicSoul. The button handlers spend the stored cost, raise the level and call ShowWindow
 * again. Because of this, ShowWindow must have run since the last level change.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponLevelUpWindow : MonoBehaviour {

	/// <summary>
	/// Indices as ShowWindow uses them: 0 level, 1 name, 2 attack value, 3 soul cost, 4 button
	/// label. magicText follows the same layout.
	/// </summary>
	public Text[] text;
	public Button levelUpButton;
	public Image LevelUpbuttonImage;
	public SettingManerger setting;
	public Image weponSprite;
	public Atlas weponAtlas;

	//魔装武器部分
	public Text[] magicText;
	public Button magicLevelUpButton;
	public Image magicLevelUpbuttonImage;
	public Image magicSprite;

	//素材部分
	public Image[] materialSprite;
	public Image[] materialShaineSprite;
	public GameObject[] materilaButton;
	public Sprite materialAddSprite;
	public Text materialKoukaText;
	public MaterialWindow materialWindow;
	
	public GameObject levelUpNumObj;
	public Text[] reartyText;
	/// <summary>
	/// Set only by ShowWindow and subtracted by LevelUpButton. When the weapon is at its cap, the
	/// previous value stays here.
	/// </summary>
	private int needSoul;
	private int needMagicSoul;
	public GameObject canvas;
	public Text[] materialNameText;
	/// <summary>
	/// Indexed by the StartLevelUpEff type: 0 for the weapon, 1 for the magic item.
	/// </summary>
	public Vector3[] levelUpObjPos;

	public void ShowWindow () {
		gameObject.SetActive (true);
		text [0].text = PlayerPrefs.GetInt ("WeaponLevel").ToString ();
		weponSprite.sprite = weponAtlas.sprite [PlayerPrefs.GetInt ("WeaponID")];
		if (GlobalParam.langage == 0) {
			text [1].text = ItemData.WeponNameJp [PlayerPrefs.GetInt ("WeaponID")];
		} else {
			text [1].text = ItemData.WeponNameEn [PlayerPrefs.GetInt ("WeaponID")];
		}
		text [2].text = GetState.GetWeaponATK (PlayerPrefs.GetInt ("WeaponLevel"),PlayerPrefs.GetInt ("DemonPower3")).ToString ();
		// Level-up is allowed below the cap, which is column 2 of WeaponDatas plus DemonPower2, or
		// when that column is -1. For example, with a cap of 10 and DemonPower2 of 2, level 11 can
		// still rise (11 < 12), but level 12 cannot.
		if (PlayerPrefs.GetInt ("WeaponLevel") < ItemData.WeaponDatas[PlayerPrefs.GetInt ("WeaponID"),2] + PlayerPrefs.GetInt("DemonPower2") || ItemData.WeaponDatas[PlayerPrefs.GetInt ("WeaponID"),2] == -1) {
				needSoul = GetState.GetNeedLevelUpSoul ();
				text [4].text = "LEVEL UP";
				text [3].text = needSoul.ToString ();
				// ButtonColor index 0 is the enabled look, 1 the disabled look, and 2 the cost
				// text when it is shown greyed out.
				if (GlobalParam.haveSoul >= needSoul) {
					levelUpButton.enabled = true;
					LevelUpbuttonImage.color = setting.ButtonColor [0];
					text [4].color = setting.ButtonColor [0];
					text [3].color = setting.ButtonColor [0];
				} else {
					levelUpButton.enabled = false;
					LevelUpbuttonImage.color = setting.ButtonColor [1];
					text [4].color = setting.ButtonColor [1];
					text [3].color = setting.ButtonColor [2];
				}
		} else {
			levelUpButton.enabled = false;
			LevelUpbuttonImage.color = setting.ButtonColor [1];
			text [4].color = setting.ButtonColor [1];
			text [3].color = setting.ButtonColor [2];
			text [3].text = " - ";
			text [4].text = "これ以上\n強化できません";
		}

		//魔装武器MLを取得
		magicText [0].text = PlayerPrefs.GetInt ("MagicItemIDLevel").ToString ();
		// Magic item sprites sit 11 entries after the weapon sprites in the same atlas, so
		// MagicItemID 0 uses sprite 11.
		magicSprite.sprite = weponAtlas.sprite [PlayerPrefs.GetInt ("MagicItemID") + 11];
		if (GlobalParam.langage == 0) {
			magicText [1].text = ItemData.MagicItemNameJp [PlayerPrefs.GetInt ("MagicItemID")];
		} else {	
			magicText [1].text = ItemData.MagicItemNameEn [PlayerPrefs.GetInt ("MagicItemID")];
		}

		magicText [2].text = GetState.GetMagicATK (PlayerPrefs.GetInt ("MagicItemIDLevel"),PlayerPrefs.GetInt ("DemonPower6")).ToString ();
		if (PlayerPrefs.GetInt ("MagicItemIDLevel") < ItemData.MagicItemDatas[PlayerPrefs.GetInt("MagicItemID"),2] + PlayerPrefs.GetInt("DemonPower5")|| ItemData.MagicItemDatas[PlayerPrefs.GetInt ("MagicItemID"),2] == -1) {
			needMagicSoul = GetState.GetNeedMagicLevelUpSoul ();
			magicText [4].text = "LEVEL UP";
			magicText [3].text = needMagicSoul.ToString ();
			if (GlobalParam.haveSoul >= needMagicSoul) {
				magicLevelUpButton.enabled = true;
				magicLevelUpbuttonImage.color = setting.ButtonColor [0];
				magicText [4].color = setting.ButtonColor [0];
				magicText [3].color = setting.ButtonColor [0];
			} else {
				magicLevelUpButton.enabled = false;
				magicLevelUpbuttonImage.color = setting.ButtonColor [1];
				magicText [4].color = setting.ButtonColor [1];
				magicText [3].color = setting.ButtonColor [2];
			}
		} else {
			magicLevelUpButton.enabled = false;
			magicLevelUpbuttonImage.color = setting.ButtonColor [1];
			magicText [4].color = setting.ButtonColor [1];
			magicText [3].color = setting.ButtonColor [2];
			magicText [3].text = " - ";
			magicText [4].text = "これ以上\n強化できません";
		}
	}

	public void ShowMaterialWindow () {
		gameObject.SetActive (true);
		// Only the first GetMaterialEpuipeNum slots are activated and filled; later slots are not
		// touched here.
		for (int i = 0; i < GetState.GetMaterialEpuipeNum (); i++) {
			materilaButton [i].SetActive (true);

			// A stored value of -1 marks an empty slot. Of the material data, index 0 selects the
			// sprite and name, 4 the rarity, and 7 the level.
			if (PlayerPrefs.GetInt ("EpuipeMaterial_" + i) != -1) {
				int[] materialData = GetState.MaterialIndexData (PlayerPrefs.GetInt ("EpuipeMaterial_" + i));
				materialSprite [i].sprite = setting.MaterialAtlas.sprite [materialData [0]];
				materialShaineSprite [i].color = materialWindow.setting.reartyColor [materialData [4]];
				materialShaineSprite [i].enabled = true;
				Vector3 shainePos = new Vector3 (1, 1, 1);

				// Rarity sets the glow scale, from 0.8 at rarity 0 up to 1.8 at rarity 4. Any
				// other rarity keeps scale 1.
				switch(materialData[4]){
				case 0:
					shainePos *= 0.8f;
					break;
				case 1:
					shainePos *= 1.0f;
					break;
				case 2:
					shainePos *= 1.25f;
					break;
				case 3:
					shainePos *= 1.5f;
					break;
				case 4:
					shainePos *= 1.8f;
					break;
				}
				materialShaineSprite [i].transform.localScale = shainePos;


				reartyText [i].gameObject.SetActive (true);
				reartyText [i].text = setting.reartyText[materialData[4]];
				reartyText [i].color = setting.reartyColor[materialData[4]];
				// The name always comes from the Japanese list, whatever GlobalParam.langage is.
				materialNameText[i].text = "Lv." + materialData[7] + "\n" + ItemData.MaterialNameJp[materialData[0]];
			} else {
				materialSprite [i].sprite = materialAddSprite;
				materialShaineSprite [i].enabled = false;
				reartyText [i].gameObject.SetActive (false);
				materialNameText[i].text = "未装備";
			}

		}
		ShowMaterialText();
	}

	private void ShowMaterialText(){
		materialKoukaText.text = string.Empty;
		// Entries 0 and 16 go first, and only when positive. The loop then adds every other
		// non-zero entry, negative ones included.
		if (GlobalParam.abirty[0] > 0) {
			materialKoukaText.text += AbirtyText.BuildAbirtyText (0, GlobalParam.abirty [0]) + "\n";
		}
		if (GlobalParam.abirty[16] > 0) {
			materialKoukaText.text += AbirtyText.BuildAbirtyText (16, GlobalParam.abirty[16]) + "\n";
		}
		for (int i = 0; i < GlobalParam.abirty.Length; i++) {
			if (GlobalParam.abirty [i] != 0 && i != 0 && i != 16) {
				materialKoukaText.text += AbirtyText.BuildAbirtyText (i, GlobalParam.abirty [i]) + "\n";
			}
		}
		// Empty text means no entry was added, so a "none" word is shown in the current language.
		if (materialKoukaText.text == string.Empty) {
			if (GlobalParam.langage == 0) {
				materialKoukaText.text = "なし";
			} else {
				materialKoukaText.text = "None";
			}
		}
	}

	public void LevelUpButton () {
		// The cost is taken from needSoul as stored by the last ShowWindow, then saved.
		GlobalParam.haveSoul -= needSoul;
		PlayerPrefs.SetInt ("HaveSoul", GlobalParam.haveSoul);
		// The effect runs before the level is raised, so the gain it shows is the attack at
		// level+1 minus the attack at the current level.
		StartLevelUpEff (0);
		PlayerPrefs.SetInt ("WeaponLevel", PlayerPrefs.GetInt ("WeaponLevel") + 1);
		ShowWindow ();
	}

	public void MagicLevelUpButton () {
		GlobalParam.haveSoul -= needMagicSoul;
		PlayerPrefs.SetInt ("HaveSoul", GlobalParam.haveSoul);
		StartLevelUpEff (1);
		PlayerPrefs.SetInt ("MagicItemIDLevel", PlayerPrefs.GetInt ("MagicItemIDLevel") + 1);
		ShowWindow ();
	}


	private void StartLevelUpEff (int type) {
		setting.soundController.SoundPlay (SoundData.LvupSound);
		// Each level-up creates its own floating number object from the levelUpNumObj template.
		GameObject levelUpObj = Instantiate (levelUpNumObj);

		levelUpObj.transform.parent = canvas.transform;
		// Position is set after parenting, so levelUpObjPos is in canvas space.
		levelUpObj.transform.localPosition = levelUpObjPos [type];
		if (type == 0) {
			levelUpObj.GetComponent<Text>().text = "物理攻撃力\n+" + (GetState.GetWeaponATK (PlayerPrefs.GetInt ("WeaponLevel") + 1, PlayerPrefs.GetInt ("DemonPower3")) - GetState.GetWeaponATK (PlayerPrefs.GetInt ("WeaponLevel"), PlayerPrefs.GetInt ("DemonPower3")));
		} else {
			levelUpObj.GetComponent<Text>().text = "魔法攻撃力\n+" + (GetState.GetMagicATK (PlayerPrefs.GetInt ("MagicItemIDLevel") + 1, PlayerPrefs.GetInt ("DemonPower6")) - GetState.GetMagicATK (PlayerPrefs.GetInt ("MagicItemIDLevel"), PlayerPrefs.GetInt ("DemonPower6")));
		}
		// The object drifts upward at 100 units per second and is destroyed 2 seconds later.
		levelUpObj.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 100);
		Destroy (levelUpObj, 2);
	}

	public void CloseWindow () {
		gameObject.SetActive (false);
	}

	//num = 素材のスロット位置
	public void MaterialChangeButton (int num) {
		// This window hides itself before the material window opens for slot num, with 0 as the
		// second argument.
		gameObject.SetActive (false);
		setting.soundController.SoundPlay (SoundData.ClickSound);
		materialWindow.OpenWindow (num,0);
	}
}

/*
 * Reads and writes the save data in PlayerPrefs and turns it into the numbers a run needs: stones,
 * attack, damage, enemy HP, souls and points. Stones are saved as comma-separated strings
 * "MaterialData{n}", with a count under "MaterialDataNum". GetPlayerStatsu sums the equipped
 * stones into GlobalParam.abirty. GetDamage then reads slot 0 of that sum, so the sum has to be
 * rebuilt after equipment changes. Run pickups wait in getMaterialDataList until a window saves
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

// セーブデータから求める値とゲームのルール
public static class GetState {

	//今回のゲームで拾った魔石
	public static List<int[]> getMaterialDataList = new List<int[]>();

	//魔石に付く効果（AbirtyTextのid）
	static int[] materialAbirty = { 0, 1, 2, 3, 4, 5, 6, 10, 12, 13, 14, 16 };

	//新しいセーブデータ
	public static void GameDataInstance () {
		// Marks the save as created. All 3 skill slots and all 5 stone slots start empty (-1), and
		// both volumes start at 100.
		PlayerPrefs.SetInt ("GameDataInstance", 1);
		for (int i = 0; i < 3; i++) {
			PlayerPrefs.SetInt ("EquipeSkill_" + i, -1);
		}
		for (int i = 0; i < 5; i++) {
			PlayerPrefs.SetInt ("EpuipeMaterial_" + i, -1);
		}
		PlayerPrefs.SetFloat ("SEVol", 100);
		PlayerPrefs.SetFloat ("BGMVol", 100);
	}

	//魂と装備した魔石の効果を読み込む
	public static void GetPlayerStatsu () {
		GlobalParam.haveSoul = PlayerPrefs.GetInt ("HaveSoul");
		GlobalParam.haveMaxSkillNum = 20;
		// Clears the old sum first, so a stone taken off no longer counts.
		System.Array.Clear (GlobalParam.abirty, 0, GlobalParam.abirty.Length);
		// Only slots 0 to DemonPower0 are summed. With level 0 that is just slot 0.
		for (int i = 0; i < GetMaterialEpuipeNum (); i++) {
			int index = PlayerPrefs.GetInt ("EpuipeMaterial_" + i, -1);
			// Empty slots (-1) and numbers past the saved count are skipped.
			if (index >= 0 && index < GetMaterialNum ()) {
				int[] data = MaterialIndexData (index);
				GlobalParam.abirty [data [1]] += data [2];
			}
		}
	}

	//所持している魔石 [0]種類 [1]効果 [2]効果の値 [4]レアリティ [7]レベル
	public static int[] MaterialIndexData (int i) {
		string[] text = PlayerPrefs.GetString ("MaterialData" + i).Split (',');
		int[] data = new int[8];
		// Fields that are missing or can't be parsed stay 0. An empty save string gives all zeros.
		for (int n = 0; n < data.Length && n < text.Length; n++) {
			int.TryParse (text [n], out data [n]);
		}
		return data;
	}

	public static int GetMaterialNum () {
		return PlayerPrefs.GetInt ("MaterialDataNum");
	}

	//魔石を所持品に加えて番号を返す
	public static int AddMaterial (int[] data) {
		// The new stone takes the next free number, then the count goes up by one.
		int index = GetMaterialNum ();
		PlayerPrefs.SetString ("MaterialData" + index, string.Join (",", data));
		PlayerPrefs.SetInt ("MaterialDataNum", index + 1);
		return index;
	}

	//難易度が高いほどレアリティとレベルが上がる
	public static int[] MakeMaterial (int difficult) {
		int[] data = new int[8];
		data [0] = Random.Range (0, ItemData.MaterialNameJp.Length);
		data [1] = materialAbirty [Random.Range (0, materialAbirty.Length)];
		// Each difficulty level adds 5 to the roll. At difficulty 2 the roll is 10-109: below 50
		// is common, below 80 uncommon, below 95 rare, below 105 epic, and above that legend.
		int r = Random.Range (0, 100) + difficult * 5;
		data [4] = r < 50 ? 0 : r < 80 ? 1 : r < 95 ? 2 : r < 105 ? 3 : 4;
		data [7] = 1 + difficult + Random.Range (0, 3);
		// Example: rarity 2 and level 4 give 3×2+4 = 10. A critical stone stores 100, which shows
		// as 10%.
		data [2] = (data [4] + 1) * 2 + data [7];
		//クリティカル率は千分率
		if (data [1] == 6) {
			data [2] *= 10;
		}
		return data;
	}

	public static int GetMaterialEpuipeNum () {
		// One slot plus one more for each DemonPower0 level.
		return PlayerPrefs.GetInt ("DemonPower0") + 1;
	}

	public static int GetWeaponATK (int level, int demonPower) {
		int id = PlayerPrefs.GetInt ("WeaponID");
		// Base plus growth per level plus 5 per power level. Example: level 3 and power 2 give
		// 20+24+10 = 54.
		return ItemData.WeaponDatas [id, 0] + ItemData.WeaponDatas [id, 1] * level + GetWeaponDemonPowerBunas (demonPower);
	}

	public static int GetMagicATK (int level, int demonPower) {
		int id = PlayerPrefs.GetInt ("MagicItemID");
		return ItemData.MagicItemDatas [id, 0] + ItemData.MagicItemDatas [id, 1] * level + GetMagicDemonPowerBunas (demonPower);
	}

	public static int GetWeaponDemonPowerBunas (int level) {
		return level * 5;
	}

	public static int GetMagicDemonPowerBunas (int level) {
		return level * 5;
	}

	public static int GetNeedLevelUpSoul () {
		return (PlayerPrefs.GetInt ("WeaponLevel") + 1) * 100;
	}

	public static int GetNeedMagicLevelUpSoul () {
		return (PlayerPrefs.GetInt ("MagicItemIDLevel") + 1) * 100;
	}

	//血の祭壇の強化に要るブラッドポイント
	public static int NeedDemonPower (int id) {
		return PlayerData.bonusData [id, 0] + PlayerData.bonusData [id, 1] * PlayerPrefs.GetInt ("DemonPower" + id);
	}

	//アビリティ獲得に要る魂（獲得するたびに上がる）
	public static int GetNeedGatyaSoul () {
		return 200 + PlayerPrefs.GetInt ("GatyaCount") * 100;
	}

	//難易度1ごとにHP+10%
	public static int GetEnemyHP (int id) {
		// Integer math. A base HP of 100 at difficulty 3 gives 100×13/10 = 130.
		return EnemyData.EnemyDatas [id, 5] * (10 + GlobalParam.difficultLevel) / 10;
	}

	//近接: 物理攻撃力 x (1-距離)、最低0.4倍  スキル: 魔法攻撃力 x 倍率
	public static int GetDamage (float keisuu, bool skillFlg, int skillID) {
		float damage;
		if (skillFlg) {
			damage = GetMagicATK (PlayerPrefs.GetInt ("MagicItemIDLevel"), PlayerPrefs.GetInt ("DemonPower6")) * keisuu;
		} else {
			// keisuu 0.3 gives 54×0.7 = 37.8. Anything at 0.6 or above is held to 0.4×.
			damage = GetWeaponATK (PlayerPrefs.GetInt ("WeaponLevel"), PlayerPrefs.GetInt ("DemonPower3")) * Mathf.Max (1 - keisuu, 0.4f);
		}
		// Slot 0 of the stone sum adds its percent. 37.8 with 10% gives 41.58, which rounds to 42.
		damage += damage * GlobalParam.abirty [0] / 100f;
		return Mathf.RoundToInt (damage);
	}

	//敵の魂を count 個で分ける（強化4で+5%ずつ）
	public static int GetSoul (int count, int id) {
		// Integer steps. 30 souls at power 2 give 30×110/100 = 33, and split 2 ways that is 16. A
		// count of 0 counts as 1.
		int soul = EnemyData.EnemyDatas [id, 1] * (100 + PlayerPrefs.GetInt ("DemonPower4") * 5) / 100 / Mathf.Max (count, 1);
		// Never less than 1 soul.
		return Mathf.Max (soul, 1);
	}

	public static bool CheckMaterialDrop () {
		// 5 chances in 100.
		return Random.Range (0, 100) < 5;
	}

	public static int GetSkillIndex () {
		return Random.Range (0, PlayerData.SkillName.Length);
	}

	//最後にクリアしたステージ・エリアと時間から（クリアなしは0、強化8で+10%ずつ）
	public static int GetDemonPoint () {
		float time = PlayerPrefs.GetFloat ("LastClearTime");
		if (time <= 0) {
			return 0;
		}
		// Stage 1, area 2 gives 2×3×10 = 60.
		int point = (PlayerPrefs.GetInt ("LastClearStage") + 1) * (PlayerPrefs.GetInt ("LastClearStageArea") + 1) * 10;
		// One point for every 20 seconds under 600. 300 s adds 15, and times of 600 or more add
		// nothing.
		point += Mathf.Max (0, 600 - (int)time) / 20;
		// Power 2 adds 20%, so 75 becomes 75+15 = 90.
		return point + point * PlayerPrefs.GetInt ("DemonPower8") * 10 / 100;
	}
}

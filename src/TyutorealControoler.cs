/*
 * Shows a tutorial message by id in a window. Closing it marks that id as seen in PlayerPrefs and
 * then carries on with the action the message was shown ahead of. At home (homeControoler set),
 * the open window is flagged in GlobalParam.windowOpenFlg[0]. In battle, the game is paused
 * through Time.timeScale, and the earlier scale is restored on close.
 */
using UnityEngine;
using UnityEngine.UI;

public class TyutorealControoler : MonoBehaviour {
	public SettingManerger setting;
	public GameObject window;
	public Text text;
	int nowID;
	/// <summary>
	/// This is the scale saved when pausing. It starts at 1, so a close without a pause resumes
	/// normal speed.
	/// </summary>
	float tmpTimeScale = 1f;

	string[] TextJP = new string[]{
		"ようこそ拠点へ！\nまずはダンジョンへ向かい、ステージに挑戦しましょう",
		"右へ進んでゴールを目指そう\n背後から迫る黒い霧に追いつかれるとゲームオーバーです",
		"",
		"ゲームオーバーになるとブラッドポイントを獲得できます",
		"ソウルを手に入れました\nソウルは武器の強化やアビリティの獲得に使えます",
		"ゲームオーバーで装備品のレベルとアビリティが初期化されました\n血の祭壇で強化して再挑戦しましょう",
		"ソウルを使ってアビリティを獲得できます\n獲得したアビリティは装備して使いましょう",
		"血の祭壇ではブラッドポイントを使ってグウェインを強化できます",
		"クリアタイムが早いほど先のステージへスキップできます",
		"敵が落とした魔石を装備すると様々な効果が得られます",
		"ソウルを使って武器と魔装を強化できます",
		"敵の攻撃が当たる直前に攻撃するとパリィが発生します",
		"",
		"攻撃ボタンを押しっぱなしにすると連続攻撃ができます",
		"",
		"",
		"リザレクトすると装備品のレベルとアビリティを保ったまま拠点に戻ります",
	};

	public void CallShowText (int id) {
		nowID = id;
		text.text = TextJP [id];
		window.SetActive (true);
		if (setting.homeControoler != null) {
			GlobalParam.windowOpenFlg [0] = true;
		} else {
			//バトル中は時間を止める
			tmpTimeScale = Time.timeScale;
			Time.timeScale = 0f;
		}
	}

	public void CloseButton () {
		// The seen flag is stored per id; for example, id 6 writes TrainingTyutorealFlg6.
		PlayerPrefs.SetInt ("TrainingTyutorealFlg" + nowID, 1);
		window.SetActive (false);
		setting.soundController.SoundPlay (2);
		if (setting.homeControoler != null) {
			GlobalParam.windowOpenFlg [0] = false;
		} else {
			Time.timeScale = tmpTimeScale;
		}
		//チュートリアルの後に本来の処理を続ける
		switch (nowID) {
		case 3:
			setting.gameControoler.ShowGameOverWindow ();
			break;
		case 6:
			setting.homeControoler.OpenGetSkillWindow ();
			break;
		case 7:
			setting.homeControoler.OpenDemonPowerWindow ();
			break;
		case 8:
			setting.homeControoler.OpenDungeonSelectWindow ();
			break;
		case 9:
			setting.homeControoler.OpenMaterialEquipeWindow (false);
			break;
		case 10:
			setting.homeControoler.OpenWeaponLevelWindow (false);
			break;
		case 16:
			setting.gameControoler.RetryButton ();
			break;
		}
	}
}

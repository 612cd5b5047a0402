// ゲーム全体で共有する値
public static class GlobalParam {
	/// <summary>
	/// nextStep is the step asked for; PlayerScript sets it to GAMECLEAR at the goal. nowStep is
	/// read to allow control and to pick where windows close to.
	/// </summary>
	public enum STEP { NONE, GAMESTANDBY, GAME, GAMECLEAR, GAMEOVER }
	public static STEP nextStep;
	public static STEP nowStep;

	//0:ホームのウィンドウが開いている 1:その上のウィンドウが開いている
	public static bool[] windowOpenFlg = new bool[2];

	public static int stageNum;
	public static int stageAreaNum;
	/// <summary>
	/// Raises enemy HP by 10% per level and raises stone rarity and level.
	/// </summary>
	public static int difficultLevel;
	public static int floorCount;
	public static int haveSoul;
	public static int getMaterialCount;
	public static int torejyarCount;
	//所持できるアビリティの数（SkillData0～）
	public static int haveMaxSkillNum = 20;

	public static float ATKUP;
	public static float gameTime;
	public static float totalGameTime;
	public static float distance;
	public static float maxDistance;

	public static bool extraMode;
	public static bool endingFlg;
	public static bool loginAdButton;
	//0:日本語
	public static int langage = 0;

	//装備した魔石の効果の合計（AbirtyTextのid）
	public static int[] abirty = new int[17];
}

/*
 * Holds the scene's shared references, which other scripts reach through their setting field or
 * find by the "Setting" tag. It also holds the colors and names used across windows.
 */
using UnityEngine;

// シーンの共通参照（タグ "Setting"）
public class SettingManerger : MonoBehaviour {

	//0:押せる 1:押せない 2:足りない数字
	public Color[] ButtonColor = new Color[]{ new Color (1f, 1f, 1f, 1f), new Color (0.45f, 0.45f, 0.45f, 1f), new Color (1f, 0.3f, 0.3f, 1f) };

	public HomeControoler homeControoler;
	public GameControoler gameControoler;
	public YesNoButtonControoler yesNoButtonControoler;
	public Transform playerObj;
	public SoundController soundController;
	public PlayerScript playerScript;
	public ObjectPool Pool;
	public GameObject damageCanvas;
	public BattleViwe battleViwe;
	public GameObject paryEff;
	public GameObject dropMaterial;
	public FloorBuilder floorBuilder;
	public TyutorealControoler tyutorealControoler;
	public ADController aDController;
	public GameObject backSeet;
	public GameObject blackFeed;
	public Atlas MaterialAtlas;

	//レアリティ 0-4
	public Color[] reartyColor = new Color[]{ new Color (0.8f, 0.8f, 0.8f, 1f), new Color (0.4f, 1f, 0.4f, 1f), new Color (0.3f, 0.6f, 1f, 1f), new Color (0.8f, 0.4f, 1f, 1f), new Color (1f, 0.8f, 0.2f, 1f) };
	/// <summary>
	/// Same order as reartyColor. MaterialWindow writes it before the stone's level.
	/// </summary>
	public string[] reartyText = new string[]{ "コモン", "アンコモン", "レア", "エピック", "レジェンド" };
}

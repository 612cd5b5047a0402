using UnityEngine;
using UnityEngine.UI;

public class BattleViwe : MonoBehaviour {
	public Text totalGameTimeText;
	public Text distanceText;
	public int getSoulNum;
	public Color[] damageTextColor;
	public void StartShowGameText(int type){}
	public void AreaMoveAnimation(){}
}

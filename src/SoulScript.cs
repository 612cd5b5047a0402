using UnityEngine;

public class SoulScript : MonoBehaviour {
	public int soulNum;
	public void DoStart(){}
}

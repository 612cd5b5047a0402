using UnityEngine;

public class StageClearWindow : MonoBehaviour {
	public void OpenWindow(){}
}

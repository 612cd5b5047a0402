using UnityEngine;

public class ObjGrupe : MonoBehaviour {
	public SettingManerger setting;
}

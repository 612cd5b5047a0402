using UnityEngine;

public class DropMaterial : MonoBehaviour {
	public SettingManerger setting;
}

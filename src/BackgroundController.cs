using UnityEngine;

public class BackgroundController : MonoBehaviour {
	public SettingManerger setting;
}

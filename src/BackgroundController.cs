using UnityEngine;

/// <summary>
/// A background layer that follows the camera.
/// </summary>
public class BackgroundController : MonoBehaviour {
	public SettingManerger setting;
}

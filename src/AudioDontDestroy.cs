using UnityEngine;

/// <summary>
/// Keeps the BGM object alive across scene changes once notDestroyFlg is set.
/// </summary>
public class AudioDontDestroy : MonoBehaviour {

	public bool notDestroyFlg;

	void Start () {
		// The flag is set right after Instantiate, so it is read here rather than in Awake.
		if (notDestroyFlg) {
			DontDestroyOnLoad (gameObject);
		}
	}
}

/*
 * Activates the window, then refreshes every assigned plate through ShowPlate.
 */
using UnityEngine;
using UnityEngine.UI;

public class DemonsBonusWindow : MonoBehaviour {
	public DemonsBonusPlate[] plate;
	public void OpenWindow(){
		gameObject.SetActive (true);
		for (int i = 0; i < plate.Length; i++) {
			plate [i].ShowPlate ();
		}
	}
}

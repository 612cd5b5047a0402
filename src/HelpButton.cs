/*
 * Passes a click to helpControoler, which shows help entry helpID.
 */
using UnityEngine;

public class HelpButton : MonoBehaviour {
	public int helpID;
	public HelpControoler helpControoler;

	public void Button(){
		helpControoler.ShowTextList (helpID);
	}
}

/*
 * Holds a numbered list of sprites. Stone kinds index it through MaterialAtlas.
 */
using UnityEngine;

// スプライトの一覧
public class Atlas : MonoBehaviour {
	public Sprite[] sprite;
}

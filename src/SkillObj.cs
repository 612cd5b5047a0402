using UnityEngine;

/// <summary>
/// An ability's hit object: the skill table and the row of this skill, read by what it hits.
/// </summary>
public class SkillObj : MonoBehaviour {
	public int[,] skillData;
	public int skillIndex;
}

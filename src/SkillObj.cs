using UnityEngine;

public class SkillObj : MonoBehaviour {
	public int[,] skillData;
	public int skillIndex;
}

using UnityEngine;

// HomeControolerが参照するだけのウィンドウ
public class SkillWindow : MonoBehaviour {
}

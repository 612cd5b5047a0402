// Stand-in for the UI tween package: TweenPosition moves its transform from `from` to `to` over `duration` seconds (scaled time).
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1;
	float factor = 1;

	public void ResetToBeginning() { factor = 0; transform.position = from; }
	public void PlayForward() { enabled = true; if (factor >= 1) factor = 0; }

	void Update()
	{
		if (factor >= 1) return;
		factor = Mathf.Min(1, factor + Time.deltaTime / duration);
		transform.position = Vector3.Lerp(from, to, factor);
	}
}

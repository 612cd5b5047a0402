// Stand-in for the touch-gesture input package: IT_Gesture (drag events) and DragInfo; the host raises them.
using UnityEngine;

public class DragInfo
{
	public Vector2 pos;
	public DragInfo(Vector2 pos) { this.pos = pos; }
}

public class IT_Gesture : MonoBehaviour
{
	public delegate void DraggingHandler(DragInfo dragInfo);
	public static event DraggingHandler onDraggingE;

	internal static void Drag(DragInfo info) { onDraggingE?.Invoke(info); }
	internal static void Clear() { onDraggingE = null; }
}

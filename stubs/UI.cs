// Stand-in for Unity's UI package (UnityEngine.UI): Text, Image, Button and Slider (values only, nothing drawn).
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class Button : MonoBehaviour { }

	public class Slider : MonoBehaviour
	{
		float min, max = 1, val;
		public float minValue { get { return min; } set { min = value; this.value = val; } }
		public float maxValue { get { return max; } set { max = value; this.value = val; } }
		public float value { get { return val; } set { val = Mathf.Clamp(value, min, max); } }
	}
}

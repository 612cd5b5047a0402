// Stand-in for Unity's UI package (UnityEngine.UI): Text, Image, Button and Slider (values only, nothing drawn); a control keeps the calls the editor wires to it.
using System.Collections.Generic;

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

	/// <summary>A control a player taps or drags; calls is its On Click (On Value Changed) list,
	/// filled by the host's UnityHost.Host.Wire: target, method, fixed argument or null.</summary>
	public class Selectable : MonoBehaviour
	{
		internal List<(MonoBehaviour target, string method, object arg)> calls = new List<(MonoBehaviour, string, object)>();
	}

	public class Button : Selectable { }

	public class Slider : Selectable
	{
		float min, max = 1, val;
		public float minValue { get { return min; } set { min = value; this.value = val; } }
		public float maxValue { get { return max; } set { max = value; this.value = val; } }
		public float value { get { return val; } set { val = Mathf.Clamp(value, min, max); } }
	}
}

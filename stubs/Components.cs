// Stand-in for the Unity engine (UnityEngine): Animator, SpriteRenderer, Sprite, AudioSource and AudioClip (they record, nothing draws or sounds).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1;
		/// <summary>Stand-in only: the state last played and the triggers set, in order.</summary>
		public string lastState;
		public List<string> triggers = new List<string>();
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }
		public void SetBool(string name, bool value) { values[name] = value; }
		public bool GetBool(string name) { return values.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetInteger(string name, int value) { values[name] = value; }
		public int GetInteger(string name) { return values.TryGetValue(name, out object v) && v is int i ? i : 0; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public float GetFloat(string name) { return values.TryGetValue(name, out object v) && v is float f ? f : 0; }
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { lastState = stateName; }
		public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity) { lastState = stateName; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>
		/// In this stub, bounds are always a 1×1×1 box at the object's position, whereas Unity
		/// sizes them from what the renderer draws.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// This stub's PlayOneShot does nothing, whereas in Unity it plays the clip once, scaled by
		/// volumeScale.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
	}
}

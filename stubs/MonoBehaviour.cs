// Stand-in for the Unity engine (UnityEngine): Behaviour, MonoBehaviour, coroutines and Invoke.
using System;
using System.Collections;
using UnityHost;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set { if (_enabled == value) return; _enabled = value; Host.Sync(this); }
		}
		public bool isActiveAndEnabled { get { return _enabled && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Pending(this, methodName, Host.now + time)); }
		public void CancelInvoke() { Host.invokes.RemoveAll(p => p.owner == this); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(p => p.owner == this && p.name == methodName); }
		public bool IsInvoking() { return Host.invokes.Exists(p => p.owner == this); }
		public bool IsInvoking(string methodName) { return Host.invokes.Exists(p => p.owner == this && p.name == methodName); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			Coroutine co = StartCoroutine(Host.Call(this, methodName, value) as IEnumerator);
			if (co != null) co.name = methodName;
			return co;
		}
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// An inactive object gets null here with nothing logged, whereas Unity also logs an
			// error.
			if (routine == null || destroyed || !go.activeInHierarchy) return null;
			Coroutine co = new Coroutine { owner = this, routine = routine };
			Host.coroutines.Add(co);
			Host.Advance(co);
			return co;
		}
		public void StopCoroutine(string methodName) { foreach (Coroutine c in Host.coroutines) if (c.owner == this && c.name == methodName) c.done = true; }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in Host.coroutines) if (c.routine == routine) c.done = true; }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopAllCoroutines() { foreach (Coroutine c in Host.coroutines) if (c.owner == this) c.done = true; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal double wakeAt;
		internal int frame = -1;
		internal Coroutine waitFor;
		internal bool done;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}

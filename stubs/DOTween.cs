// Stand-in for the DOTween tween package (DG.Tweening): DOTweenAnimation and Text.DOText, run by the host's frame loop.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
	public class Tweener
	{
		internal Object target;
		internal string kind;
		internal Func<float, bool> step;   // scaled delta time -> finished
		internal bool killed;

		public Tweener Play() { return this; }
		public void Kill() { killed = true; }
		public bool IsActive() { return !killed; }
	}

	public static class DOTweenModuleUI
	{
		/// <summary>Types endValue out over the seconds (scaled time); rich-text tags count as no
		/// characters and stay closed. A new DOText on the same Text replaces a running one.</summary>
		public static Tweener DOText(this Text target, string endValue, float duration)
		{
			endValue = endValue ?? "";
			float t = 0;
			int visible = endValue.Length - TagLength(endValue);
			Tweener tw = new Tweener { target = target, kind = "text" };
			tw.step = dt =>
			{
				t += dt;
				bool end = t >= duration;
				target.text = end ? endValue : Typed(endValue, (int)(visible * t / duration));
				return end;
			};
			Host.AddTween(tw);
			if (duration <= 0) { tw.step(0); tw.killed = true; }
			return tw;
		}

		static int TagLength(string s)
		{
			int n = 0;
			for (int i = s.IndexOf('<'); i >= 0; i = s.IndexOf('<', i + 1))
			{
				int j = s.IndexOf('>', i);
				if (j < 0) break;
				n += j - i + 1;
			}
			return n;
		}

		static string Typed(string s, int count)
		{
			StringBuilder sb = new StringBuilder();
			Stack<string> open = new Stack<string>();
			int seen = 0;
			for (int i = 0; i < s.Length; i++)
			{
				int j = s[i] == '<' ? s.IndexOf('>', i) : -1;
				if (j > 0)
				{
					string tag = s.Substring(i, j - i + 1);
					bool closing = tag.StartsWith("</");
					if (seen >= count && !closing) break;
					if (closing) { if (open.Count > 0) open.Pop(); }
					else open.Push(tag.Substring(1, tag.Length - 2).Split('=', ' ')[0]);
					sb.Append(tag);
					i = j;
					continue;
				}
				if (seen >= count) break;
				sb.Append(s[i]);
				seen++;
			}
			while (open.Count > 0) sb.Append("</" + open.Pop() + ">");
			return sb.ToString();
		}
	}

	/// <summary>An inspector-set tween (a fade, a move): here it only records its direction and
	/// moves progress (0 start, 1 end) over duration seconds.</summary>
	public class DOTweenAnimation : MonoBehaviour
	{
		public float duration = 1;
		public bool isForward;
		public float progress;

		public void DOPlayForward() { Go(true); }
		public void DOPlayBackwards() { Go(false); }

		void Go(bool forward)
		{
			isForward = forward;
			Tweener tw = new Tweener { target = this, kind = "anim" };
			tw.step = dt =>
			{
				progress = Mathf.Clamp01(progress + (forward ? dt : -dt) / Math.Max(duration, 1e-6f));
				return progress == (forward ? 1 : 0);
			};
			Host.AddTween(tw);
		}
	}
}

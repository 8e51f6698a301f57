// Stand-in for DOTween (DG.Tweening): transform tweens (OutQuad ease) and sequences, ticked by the host's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public abstract class Tween
	{
		internal float duration, elapsed;
		internal bool began, done, killed;
		internal TweenCallback onComplete;

		internal abstract void Begin();
		/// <summary>Shows the state time seconds after the start.</summary>
		internal abstract void Apply(float time);
		internal abstract void Rewind();
		internal abstract bool Lost { get; }

		public void Kill(bool complete = false)
		{
			if (killed) return;
			if (complete && !done)
			{
				if (!began) { began = true; Begin(); }
				Apply(duration);
				done = true;
				onComplete?.Invoke();
			}
			killed = true;
			DOTween.active.Remove(this);
		}

		/// <summary>Back to the start values, playing again.</summary>
		public void Restart()
		{
			if (killed) return;
			if (began) Rewind();
			elapsed = 0;
			done = false;
		}

		internal void Tick(float dt)
		{
			if (killed || done) return;
			if (Lost) { Kill(); return; }
			if (!began) { began = true; Begin(); }
			elapsed = Math.Min(elapsed + dt, duration);
			Apply(elapsed);
			if (elapsed < duration) return;
			done = true;
			onComplete?.Invoke();
			if (done) Kill();
		}
	}

	public class Tweener : Tween
	{
		readonly Transform target;
		readonly Func<Vector3> get;
		readonly Action<Vector3> set;
		readonly bool angles;
		Vector3 from, to;

		internal Tweener(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration, bool angles)
		{
			this.target = target; this.get = get; this.set = set; this.to = to; this.duration = duration; this.angles = angles;
			DOTween.active.Add(this);
		}

		internal override bool Lost => !target;
		internal override void Begin()
		{
			from = get();
			if (angles) to = from + new Vector3(Delta(from.x, to.x), Delta(from.y, to.y), Delta(from.z, to.z));
		}
		static float Delta(float a, float b) { float d = (b - a) % 360; return d > 180 ? d - 360 : d < -180 ? d + 360 : d; }
		internal override void Apply(float time)
		{
			// The ease is fixed at OutQuad, t(2 − t); DOTween also defaults to OutQuad but lets
			// SetEase change it, which this stub cannot.
			float t = duration <= 0 ? 1 : Math.Clamp(time / duration, 0, 1);
			set(from + (to - from) * (t * (2 - t)));
		}
		internal override void Rewind() { set(from); }
	}

	public sealed class Sequence : Tween
	{
		readonly List<(Tween t, float at)> items = new List<(Tween, float)>();
		float lastAt, prev;

		internal Sequence() { DOTween.active.Add(this); }

		public Sequence Append(Tween t) { lastAt = duration; return Insert(lastAt, t); }
		/// <summary>Plays with the previously appended tween.</summary>
		public Sequence Join(Tween t) => Insert(lastAt, t);
		Sequence Insert(float at, Tween t)
		{
			DOTween.active.Remove(t);
			items.Add((t, at));
			duration = Math.Max(duration, at + t.duration);
			return this;
		}

		internal override bool Lost => items.Exists(i => i.t.Lost);
		internal override void Begin() { }
		internal override void Apply(float time)
		{
			foreach (var (t, at) in items)
				if (time >= at && prev <= at + t.duration)
				{
					if (!t.began) { t.began = true; t.Begin(); }
					t.Apply(time - at);
				}
			prev = time;
		}
		internal override void Rewind()
		{
			for (int i = items.Count - 1; i >= 0; i--) if (items[i].t.began) items[i].t.Rewind();
			prev = 0;
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> active = new List<Tween>();
		public static Sequence Sequence() => new Sequence();
		internal static void Tick(float dt)
		{
			foreach (var t in active.ToArray())
				try { t.Tick(dt); }
				catch (Exception e) { Host.Fail(e); }
		}
		internal static void Clear() { active.Clear(); }
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
			=> new Tweener(t, () => t.localScale, v => t.localScale = v, endValue, duration, false);
		public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
			=> new Tweener(t, () => t.localPosition, v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z), new Vector3(0, endValue, 0), duration, false);
		public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration)
			=> new Tweener(t, () => t.localEulerAngles, v => t.localRotation = Quaternion.Euler(v), endValue, duration, true);
		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
			=> new Tweener(t, () => t.eulerAngles, v => t.rotation = Quaternion.Euler(v), endValue, duration, true);
	}

	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}
}

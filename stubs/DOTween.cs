// Stand-in for DOTween (Demigiant): tweens advanced each frame by a hidden updater object.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<T> ();
	public delegate void DOSetter<T> (T pNewValue);
}

namespace DG.Tweening
{
	/// <summary>
	/// Only these eight eases exist here, while DOTween offers many more, so any other ease name
	/// does not compile against this stub.
	/// </summary>
	public enum Ease { Linear, InSine, OutSine, InCubic, OutCubic, OutQuad, OutExpo, InOutCirc }
	public enum LogBehaviour { ErrorsOnly }

	public class Tween
	{
		internal float duration, delay, elapsed;
		internal Ease ease = Ease.OutQuad;
		internal bool started, killed;
		internal Action start;
		internal Action<float> apply;
		internal Action complete;

		public Tween SetEase (Ease e) { ease = e; return this; }
		public Tween SetDelay (float d) { delay = d; return this; }
		public Tween OnComplete (Action action) { complete = action; return this; }

		// Returns true when the tween has ended.
		internal bool Step (float dt)
		{
			elapsed += dt;
			if (elapsed < delay) return false;
			if (!started) { started = true; start(); }
			float t = duration > 0 ? (elapsed - delay) / duration : 1;
			if (t > 0.9999f) t = 1;
			apply(t >= 1 ? 1 : Evaluate(ease, t));
			return t >= 1;
		}

		static float Evaluate (Ease e, float t)
		{
			switch (e) {
			case Ease.InSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
			case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2);
			case Ease.InCubic: return t * t * t;
			case Ease.OutCubic: t -= 1; return t * t * t + 1;
			case Ease.OutQuad: return t * (2 - t);
			case Ease.OutExpo: return 1 - Mathf.Pow(2, -10 * t);
			case Ease.InOutCirc: return t < 0.5f ? (1 - Mathf.Sqrt(1 - 4 * t * t)) / 2 : (Mathf.Sqrt(1 - (2 * t - 2) * (2 * t - 2)) + 1) / 2;
			default: return t;
			}
		}
	}

	public class Tweener : Tween { }

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static GameObject updater;

		/// <summary>
		/// All three arguments are ignored here and only the updater is made, whereas DOTween
		/// applies them as its recycling, safe mode and logging settings.
		/// </summary>
		public static void Init (bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour) { Updater(); }

		public static int KillAll ()
		{
			int n = tweens.Count;
			foreach (Tween t in tweens) t.killed = true;
			tweens.Clear();
			return n;
		}

		public static Tweener To (DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			float from = 0;
			return Add(duration, () => from = getter(), e => setter(e >= 1 ? endValue : from + (endValue - from) * e));
		}

		public static Tweener To (DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
		{
			Vector2 from = Vector2.zero;
			return Add(duration, () => from = getter(), e => setter(e >= 1 ? endValue : from + (endValue - from) * e));
		}

		internal static Tweener To (DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			Vector3 from = Vector3.zero;
			return Add(duration, () => from = getter(), e => setter(e >= 1 ? endValue : from + (endValue - from) * e));
		}

		internal static Tweener Add (float duration, Action start, Action<float> apply)
		{
			Updater();
			Tweener t = new Tweener { duration = duration, start = start, apply = apply };
			tweens.Add(t);
			return t;
		}

		// A fresh engine (EngineHost.Reset) has destroyed the old updater: its tweens go with it.
		static void Updater ()
		{
			if (updater) return;
			KillAll();
			updater = new GameObject("[DOTween]");
			updater.AddComponent<DOTweenUpdater>();
			UnityEngine.Object.DontDestroyOnLoad(updater);
		}

		internal static void Update ()
		{
			foreach (Tween t in tweens.ToArray()) {
				bool done;
				try { done = !t.killed && t.Step(Time.deltaTime); }
				catch (Exception e) { Debug.LogWarning("DOTween: tween killed: " + e.Message); tweens.Remove(t); continue; }
				if (!done) continue;
				tweens.Remove(t);
				if (t.complete != null) t.complete();
			}
		}
	}

	public class DOTweenUpdater : MonoBehaviour
	{
		void Update () { DOTween.Update(); }
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove (this Transform t, Vector3 endValue, float duration) { return DOTween.To(() => t.position, v => t.position = v, endValue, duration); }
		public static Tweener DOLocalMove (this Transform t, Vector3 endValue, float duration) { return DOTween.To(() => t.localPosition, v => t.localPosition = v, endValue, duration); }
		public static Tweener DOScale (this Transform t, Vector3 endValue, float duration) { return DOTween.To(() => t.localScale, v => t.localScale = v, endValue, duration); }

		public static Tweener DOLocalMoveX (this Transform t, float endValue, float duration, bool snapping = false)
		{
			return DOTween.To(() => t.localPosition.x, x => t.localPosition = new Vector3(snapping ? Mathf.Round(x) : x, t.localPosition.y, t.localPosition.z), endValue, duration);
		}

		public static Tweener DOLocalMoveY (this Transform t, float endValue, float duration, bool snapping = false)
		{
			return DOTween.To(() => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, snapping ? Mathf.Round(y) : y, t.localPosition.z), endValue, duration);
		}

		public static Tweener DOLocalRotate (this Transform t, Vector3 endValue, float duration)
		{
			Quaternion from = Quaternion.identity, to = Quaternion.Euler(endValue);
			return DOTween.Add(duration, () => from = t.localRotation, e => {
				if (e >= 1) t.localEulerAngles = endValue;
				else t.localRotation = Quaternion.Slerp(from, to, e);
			});
		}

		// Shakes about the local z axis, fading out, and ends on the rotation it started from.
		public static Tweener DOShakeRotation (this Transform t, float duration, float strength, int vibrato, float randomness)
		{
			Quaternion from = Quaternion.identity;
			Tweener tw = DOTween.Add(duration, () => from = t.localRotation, e => {
				// The randomness argument is never read and the shake stays on the z axis, so
				// every shake of a given length is the same; DOTween's own shake rotation uses
				// randomness to vary the direction of each shake.
				float angle = e >= 1 ? 0 : strength * (1 - e) * Mathf.Sin(e * vibrato * Mathf.PI);
				t.localRotation = from * Quaternion.Euler(0, 0, angle);
			});
			tw.ease = Ease.Linear;
			return tw;
		}
	}
}

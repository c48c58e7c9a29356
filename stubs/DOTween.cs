// Stand-in for the DOTween tween library (DG.Tweening), a small working replacement: float, fill and
// position tweens that Host.Frame advances. Every ease runs linear. Not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum Ease { Linear }

	public class Tween
	{
		internal object target;
		internal Action<float> apply;
		internal Action onComplete;
		internal float duration, elapsed;

		public Tween SetEase (Ease ease) => this;

		public Tween OnComplete (Action action)
		{
			onComplete = action;
			return this;
		}

		/// <summary>
		/// Only hands the tween back: tweens here start when made and cannot pause, unlike DOTween,
		/// where Play starts or resumes a paused tween.
		/// </summary>
		public Tween Play () => this;
	}

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween> ();

		public static Tween To (Func<float> getter, Action<float> setter, float endValue, float duration) => To (null, getter, setter, endValue, duration);

		// A tween that DOKill on its target stops.
		internal static Tween To (object target, Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			float from = getter ();
			return Start (target, t => setter (from + (endValue - from) * t), duration);
		}

		internal static Tween Start (object target, Action<float> apply, float duration)
		{
			Tween tween = new Tween { target = target, apply = apply, duration = duration };
			tweens.Add (tween);
			return tween;
		}

		internal static void Step (float deltaTime)
		{
			foreach (Tween tween in tweens.ToArray ()) {
				if (tweens.Contains (tween)) {
					tween.elapsed += deltaTime;
					float t = Math.Min (1, tween.elapsed / tween.duration);
					tween.apply (t);
					if (t >= 1) {
						tweens.Remove (tween);
						tween.onComplete?.Invoke ();
					}
				}
			}
		}

		internal static void Kill (object target) => tweens.RemoveAll (t => t.target == target);
	}

	public static class ShortcutExtensions
	{
		public static Tween DOFillAmount (this Image target, float endValue, float duration)
		{
			return DOTween.To (target, () => target.fillAmount, x => target.fillAmount = x, endValue, duration);
		}

		public static Tween DOAnchorPos (this RectTransform target, Vector2 endValue, float duration)
		{
			Vector3 from = target.anchoredPosition;
			return DOTween.Start (target, t => target.anchoredPosition = from + ((Vector3)endValue - from) * t, duration);
		}

		public static void DOKill (this Component target) => DOTween.Kill (target);
	}
}

// Stand-in for DOTween (DG.Tweening), a Unity tween library: each tween moves its value linearly to the end
// value over its duration on the engine clock. Eases are taken and not shaped.
using System;
using UnityEngine;

namespace DG.Tweening {
	public enum Ease { Linear, OutBack, InBack }
	public class Tweener {
		float from, to, duration, elapsed;
		Action<float> set;
		internal Tweener(float from, float to, float duration, Action<float> set) {
			this.from = from;
			this.to = to;
			this.duration = duration;
			this.set = set;
			Time.frame += Step;
		}
		void Step() {
			elapsed += Time.deltaTime;
			float done = Math.Min(1f, elapsed / duration + 1e-4f);
			set(from + (to - from) * done);
			if (done >= 1) Time.frame -= Step;
		}
		public Tweener SetEase(Ease ease) { return this; }
	}
	public static class ShortcutExtensions {
		public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration) {
			return new Tweener(target.anchoredPosition.y, endValue, duration, v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v));
		}
		public static Tweener DOScale(this Transform target, float endValue, float duration) {
			return new Tweener(target.localScale.x, endValue, duration, v => target.localScale = new Vector3(v, v, v));
		}
	}
}

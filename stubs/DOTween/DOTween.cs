// Replacement for DOTween (DG.Tweening): Transform tweens, punches and sequences, advanced each frame by Time.deltaTime x DOTween.timeScale.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public delegate void TweenCallback();
	public enum Ease { Linear, InSine, OutSine }

	public abstract class Tween {
		internal UnityEngine.Object target;
		internal float duration, elapsed;
		internal bool done, nested;
		internal TweenCallback onComplete;
		/// <summary>
		/// The default ease here is Linear, while DOTween's default is OutQuad.
		/// </summary>
		internal Ease ease;
		internal virtual bool Dead { get { return (object)target != null && target == null; } }
		internal abstract void Seek(float time);
		internal void Complete() {
			if (done) return;
			elapsed = duration;
			Seek(duration);
			done = true;
			if (onComplete != null) onComplete();
		}
		internal void Step(float dt) {
			elapsed += dt;
			if (elapsed >= duration - 1e-5f) Complete(); else Seek(elapsed);
		}
	}

	public class Tweener : Tween {
		readonly Func<Action<float>> start;
		Action<float> set;
		internal Tweener(UnityEngine.Object t, float d, Func<Action<float>> s) { target = t; duration = d; start = s; }
		internal override void Seek(float time) {
			if (set == null) set = start();
			float p = duration > 0f ? Math.Min(time / duration, 1f) : 1f;
			if (ease == Ease.InSine) p = 1f - (float)Math.Cos(p * Math.PI / 2);
			else if (ease == Ease.OutSine) p = (float)Math.Sin(p * Math.PI / 2);
			set(p);
		}
	}

	public class Sequence : Tween {
		readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
		internal override bool Dead { get { return items.Exists(i => i.Value.Dead); } }
		public Sequence Append(Tween t) { return Insert(duration, t); }
		public Sequence Insert(float at, Tween t) {
			t.nested = true;
			items.Add(new KeyValuePair<float, Tween>(at, t));
			duration = Math.Max(duration, at + t.duration);
			return this;
		}
		public Sequence Play() { return this; }
		internal override void Seek(float time) {
			foreach (KeyValuePair<float, Tween> i in items) {
				if (time < i.Key || i.Value.done) continue;
				if (time >= i.Key + i.Value.duration - 1e-5f) i.Value.Complete(); else i.Value.Seek(time - i.Key);
			}
		}
	}

	public static class DOTween {
		public static float timeScale = 1f;
		static readonly List<Tween> tweens = new List<Tween>();
		static bool hooked;

		public static Sequence Sequence() { return Add(new Sequence()); }

		internal static T Add<T>(T t) where T : Tween {
			if (!hooked) { hooked = true; EngineHost.onFrame += Update; }
			tweens.Add(t);
			return t;
		}

		static void Update() {
			float dt = Time.deltaTime * timeScale;
			foreach (Tween t in tweens.ToArray()) {
				if (t.done || t.nested || t.Dead) { tweens.Remove(t); continue; }
				t.Step(dt);
				if (t.done) tweens.Remove(t);
			}
		}

		internal static int Complete(UnityEngine.Object target) {
			int n = 0;
			foreach (Tween t in tweens.ToArray()) if (!t.done && !t.nested && (object)t.target == (object)target) { t.Complete(); ++n; }
			return n;
		}
	}

	public static class TweenSettingsExtensions {
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
	}

	public static class ShortcutExtensions {
		static Tweener To(Transform t, float d, Func<Action<float>> s) { return DOTween.Add(new Tweener(t, d, s)); }
		static Vector3 Lerp(Vector3 a, Vector3 b, float p) { return a + (b - a) * p; }
		static Vector3 Snap(Vector3 v, bool snap) { return snap ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v; }
		static float Punch(float p, int vibrato, float elasticity) {
			float s = (float)Math.Sin(p * Math.PI * Math.Max(1, vibrato));
			return (s < 0f ? s * elasticity : s) * (1f - p);
		}

		public static Tweener DOScale(this Transform t, Vector3 to, float d) {
			return To(t, d, () => { Vector3 a = t.localScale; return p => t.localScale = Lerp(a, to, p); });
		}
		public static Tweener DOLocalMove(this Transform t, Vector3 to, float d, bool snapping = false) {
			return To(t, d, () => { Vector3 a = t.localPosition; return p => t.localPosition = Snap(Lerp(a, to, p), snapping); });
		}
		public static Tweener DOLocalMoveX(this Transform t, float to, float d, bool snapping = false) {
			return To(t, d, () => { float a = t.localPosition.x; return p => { Vector3 v = t.localPosition; v.x = a + (to - a) * p; t.localPosition = Snap(v, snapping); }; });
		}
		public static Tweener DOLocalMoveY(this Transform t, float to, float d, bool snapping = false) {
			return To(t, d, () => { float a = t.localPosition.y; return p => { Vector3 v = t.localPosition; v.y = a + (to - a) * p; t.localPosition = Snap(v, snapping); }; });
		}
		public static Tweener DOMove(this Transform t, Vector3 to, float d, bool snapping = false) {
			return To(t, d, () => { Vector3 a = t.position; return p => t.position = Snap(Lerp(a, to, p), snapping); });
		}
		public static Tweener DOPunchScale(this Transform t, Vector3 punch, float d, int vibrato = 10, float elasticity = 1f) {
			return To(t, d, () => { Vector3 a = t.localScale; return p => t.localScale = a + punch * Punch(p, vibrato, elasticity); });
		}
		public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float d, int vibrato = 10, float elasticity = 1f, bool snapping = false) {
			return To(t, d, () => { Vector3 a = t.localPosition; return p => t.localPosition = Snap(a + punch * Punch(p, vibrato, elasticity), snapping); });
		}
		public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float d, int vibrato = 10, float elasticity = 1f) {
			return To(t, d, () => { Vector3 a = t.localEulerAngles; return p => t.localEulerAngles = a + punch * Punch(p, vibrato, elasticity); });
		}
		public static int DOComplete(this Transform t) { return DOTween.Complete(t); }
	}
}

// Replacement for NGUI's UITweener, TweenColor and TweenScale: a factor from 0 to 1 over duration, advanced in Update with Time.deltaTime.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Style { Once, Loop, PingPong }
	public Style style;
	public float duration = 1f;
	public float tweenFactor;
	float dir = 1f;

	void Update() {
		tweenFactor += dir * (duration > 0f ? Time.deltaTime / duration : 1f);
		if (style == Style.Loop && tweenFactor > 1f) tweenFactor -= Mathf.Floor(tweenFactor);
		else if (style == Style.PingPong && (tweenFactor > 1f || tweenFactor < 0f)) {
			tweenFactor = tweenFactor > 1f ? 2f - tweenFactor : -tweenFactor;
			dir = -dir;
		}
		tweenFactor = Mathf.Clamp01(tweenFactor);
		OnUpdate(tweenFactor);
		if (style == Style.Once && tweenFactor >= 1f) enabled = false;
	}

	public void ResetToBeginning() { tweenFactor = 0f; dir = 1f; OnUpdate(0f); }
	public void PlayForward() { dir = 1f; enabled = true; }
	protected abstract void OnUpdate(float f);
}

public class TweenColor : UITweener {
	public Color from = Color.white, to = Color.white;
	protected override void OnUpdate(float f) {
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = new Color(from.r + (to.r - from.r) * f, from.g + (to.g - from.g) * f, from.b + (to.b - from.b) * f, from.a + (to.a - from.a) * f);
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float f) { transform.localScale = from + (to - from) * f; }
}

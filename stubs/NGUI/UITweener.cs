// Replacement for NGUI's UITweener, TweenColor and TweenScale: a factor from 0 to 1 over duration, advanced in Update with Time.deltaTime.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	float tweenFactor;

	void Update() {
		// Always linear; NGUI's curve and delay are not applied.
		tweenFactor = Mathf.Clamp01(tweenFactor + (duration > 0f ? Time.deltaTime / duration : 1f));
		OnUpdate(tweenFactor);
		if (tweenFactor >= 1f) enabled = false;
	}

	public void ResetToBeginning() { tweenFactor = 0f; OnUpdate(0f); }
	public void PlayForward() { enabled = true; }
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

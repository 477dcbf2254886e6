// Replacement for NGUI's input classes (UICamera, UIEventListener, UIToggle, UISlider): taps come from the host through UICamera.Tap.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour {
	public float touchClickThreshold = 40f, touchDragThreshold = 40f;
	public bool useTouch = true, useMouse = true;
	static readonly List<UICamera> live = new List<UICamera>();
	void OnEnable() { live.Add(this); }
	void OnDisable() { live.Remove(this); }

	// Host: a tap on go (press, release, click); ignored when go is inactive or every live UICamera has input off.
	public static void Tap(GameObject go) {
		live.RemoveAll(c => c == null);
		if (live.Count > 0 && !live.Exists(c => c.useTouch || c.useMouse)) return;
		if (Send(go, "OnPress", true) && Send(go, "OnPress", false)) Send(go, "OnClick", null);
	}
	static bool Send(GameObject go, string msg, object arg) {
		if (go == null || !go.activeInHierarchy) return false;
		go.SendMessage(msg, arg);
		return true;
	}
}

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public VoidDelegate onClick;
	public BoolDelegate onPress;
	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool pressed) { if (onPress != null) onPress(gameObject, pressed); }
	public static UIEventListener Get(GameObject go) { return go.AddMissingComponent<UIEventListener>(); }
}

public class UIToggle : MonoBehaviour {
	public int group;
	bool on;
	static readonly List<UIToggle> all = new List<UIToggle>();
	void Awake() { all.Add(this); }
	void OnDestroy() { all.Remove(this); }
	public bool value {
		get { return on; }
		set {
			on = value;
			if (!value || group == 0) return;
			all.RemoveAll(t => t == null);
			foreach (UIToggle t in all) if (t != this && t.group == group) t.on = false;
		}
	}
	// A click flips the toggle; in a group it only turns it on, like a radio button.
	void OnClick() { if (enabled) value = group == 0 ? !on : true; }
}

public class UISlider : MonoBehaviour {
	float v = 1f;
	public float value { get { return v; } set { v = Mathf.Clamp01(value); } }
}

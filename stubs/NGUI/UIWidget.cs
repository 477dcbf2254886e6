// Replacement for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture, UIPanel, UIDrawCall, AnimatedColor): plain state, no rendering.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public int depth;
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
	public UIDrawCall drawCall { get { UIPanel p = GetComponentInParent<UIPanel>(); return p != null ? p.drawCall : null; } }
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public string spriteName;
	public void GrayScale(bool gray) { }
}

public class UITexture : UIWidget {
	public Texture mainTexture;
	public void MakePixelPerfect() { }
}

public class UIDrawCall {
	public int renderQueue;
}

public class UIPanel : MonoBehaviour {
	public int startingRenderQueue = 3000;
	/// <summary>
	/// A new object per read, so a renderQueue set on it is lost.
	/// </summary>
	public UIDrawCall drawCall { get { return new UIDrawCall { renderQueue = startingRenderQueue }; } }
}

public class AnimatedColor : MonoBehaviour {
	public Color color = Color.white;
	void LateUpdate() { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = color; }
}

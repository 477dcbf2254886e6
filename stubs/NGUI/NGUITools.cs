// Replacement for NGUI's NGUITools: AddChild and AddMissingComponent.
using UnityEngine;

public static class NGUITools {
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		if (prefab == null) return null;
		GameObject go = Object.Instantiate(prefab);
		if (parent != null) {
			Transform t = go.transform;
			t.parent = parent.transform;
			// Unlike NGUI, rotation and layer are not reset.
			t.localPosition = Vector3.zero;
			t.localScale = Vector3.one;
		}
		return go;
	}

	public static T AddMissingComponent<T>(this GameObject go) where T : Component {
		T c = go.GetComponent<T>();
		return c != null ? c : go.AddComponent<T>();
	}
}

// Stand-in for Unity's engine (UnityEngine): objects, game objects, components, behaviours, transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { bool x = Dead(a), y = Dead(b); return x || y ? x && y : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		/// <summary>
		/// Destruction happens at once here, so the object compares equal to null straight after
		/// the call. Unity defers it to the end of the current frame.
		/// </summary>
		public static void Destroy(Object o) { Engine.Destroy(o); }
		public static void Destroy(Object o, float t) { if (t <= 0) Engine.Destroy(o); else Engine.later.Add((o, Time.time + t)); }
		public static void DontDestroyOnLoad(Object o) {
			GameObject g = o as GameObject ?? (o as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.keep = true;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }
		public static T FindObjectOfType<T>() where T : Object { T[] a = FindObjectsOfType<T>(false); return a.Length > 0 ? a[0] : null; }
		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object {
			var r = new List<T>();
			foreach (GameObject g in Engine.objects.ToArray())
				if (!g.destroyed && g.InScene && (includeInactive || g.activeInHierarchy))
					foreach (Component c in g.comps) if (c is T t) r.Add(t);
			return r.ToArray();
		}
		internal Object Copy() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal bool active = true, on, keep, prefab, hold;
		internal Transform tr;
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool prefab, bool hold = false) {
			this.name = name; this.prefab = prefab; this.hold = hold;
			tr = new Transform(); tr.go = this; comps.Add(tr);
			Engine.objects.Add(this);
			Engine.Sync(this);
		}
		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (tr.parent == null || tr.parent.go.activeInHierarchy); } }
		internal bool InScene { get { Transform t = tr; while (t.parent != null) t = t.parent; return !t.go.prefab && !t.go.hold; } }
		internal bool Live { get { return !destroyed && activeInHierarchy && InScene; } }
		public void SetActive(bool v) { if (active == v) return; active = v; Engine.Sync(this); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t) {
			if (t == typeof(Transform)) return tr;
			Component c = (Component)Activator.CreateInstance(t, true);
			c.go = this; comps.Add(c);
			if (on && c is MonoBehaviour m) Engine.Wake(m);
			return c;
		}
		public T GetComponent<T>() { foreach (Component c in comps) if (c is T t && !c.destroyed) return t; return default(T); }
		public T[] GetComponents<T>() { var r = new List<T>(); foreach (Component c in comps) if (c is T t && !c.destroyed) r.Add(t); return r.ToArray(); }
		public T GetComponentInChildren<T>() { T[] a = GetComponentsInChildren<T>(false); return a.Length > 0 ? a[0] : default(T); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			var r = new List<T>(); var l = new List<GameObject>(); Engine.Tree(this, l);
			foreach (GameObject g in l) if (includeInactive || g.activeInHierarchy) foreach (Component c in g.comps) if (c is T t && !c.destroyed) r.Add(t);
			return r.ToArray();
		}
		public T GetComponentInParent<T>() {
			for (Transform t = tr; t != null; t = t.parent) if (t.go.activeInHierarchy) { T c = t.go.GetComponent<T>(); if (c != null) return c; }
			return default(T);
		}
		/// <summary>
		/// A method that no component has is ignored here. Unity logs an error in that case by
		/// default.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (Component c in comps.ToArray()) if (c is MonoBehaviour && !c.destroyed) Engine.Send(c, methodName, value);
		}
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go?.tr; } }
		public override string name { get { return go?.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component {
		bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour m && go != null && go.on && !destroyed) Engine.Enable(m, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, en, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
	}

	public sealed class Transform : Component {
		internal Transform par;
		internal List<Transform> kids = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;
		internal Transform() { }
		public Transform parent { get { return par; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.par != null) t = t.par; return t; } }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.par) if (t == p) return true; return false; }
		public Transform Find(string n) {
			Transform t = this;
			foreach (string part in n.Split('/')) { t = t.kids.Find(k => k.name == part); if (t == null) return null; }
			return t;
		}
		public Vector3 lossyScale { get { return par == null ? localScale : Vector3.Scale(par.lossyScale, localScale); } }
		public Vector3 position {
			get { return par == null ? localPosition : par.position + Vector3.Scale(par.lossyScale, localPosition); }
			set { localPosition = par == null ? value : Div(value - par.position, par.lossyScale); }
		}
		static float D(float a, float b) { return b == 0 ? a : a / b; }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z)); }
		public void SetParent(Transform p, bool worldPositionStays) {
			if (p == this || (p != null && p.IsChildOf(this))) return;
			Vector3 pos = position, sc = lossyScale;
			par?.kids.Remove(this);
			par = p;
			p?.kids.Add(this);
			if (worldPositionStays) { position = pos; localScale = par == null ? sc : Div(sc, par.lossyScale); }
			Engine.Sync(go);
		}
	}
}

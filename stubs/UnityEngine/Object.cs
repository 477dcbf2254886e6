// Stand-in for Unity's engine (UnityEngine): objects, game objects, components, behaviours, transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }
		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return GetInstanceID(); }
		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { bool x = Dead(a), y = Dead(b); return x || y ? x && y : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		public static void Destroy(Object o) { Engine.Destroy(o); }
		public static void Destroy(Object o, float t) { if (t <= 0) Engine.Destroy(o); else Engine.later.Add((o, Time.time + t)); }
		public static void DestroyImmediate(Object o) { Engine.Destroy(o); }
		public static void DontDestroyOnLoad(Object o) {
			GameObject g = o as GameObject ?? (o as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.keep = true;
		}
		public static Object Instantiate(Object original) { return Engine.Clone(original, null, false); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, false); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent, false); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Engine.Clone(original, parent, worldPositionStays); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			T t = (T)Engine.Clone(original, null, false);
			Transform tr = (t as GameObject)?.transform ?? (t as Component)?.transform;
			if (tr != null) { tr.position = position; tr.rotation = rotation; }
			return t;
		}
		public static T FindObjectOfType<T>() where T : Object { T[] a = FindObjectsOfType<T>(); return a.Length > 0 ? a[0] : null; }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType<T>(false); }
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
		public int layer;
		public string tag = "Untagged";
		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false) { foreach (Type t in components) AddComponent(t); }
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
		public Component GetComponent(Type type) { foreach (Component c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
		public T[] GetComponents<T>() { var r = new List<T>(); foreach (Component c in comps) if (c is T t && !c.destroyed) r.Add(t); return r.ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { T[] a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default(T); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			var r = new List<T>(); var l = new List<GameObject>(); Engine.Tree(this, l);
			foreach (GameObject g in l) if (includeInactive || g.activeInHierarchy) foreach (Component c in g.comps) if (c is T t && !c.destroyed) r.Add(t);
			return r.ToArray();
		}
		public T GetComponentInParent<T>() {
			for (Transform t = tr; t != null; t = t.parent) if (t.go.activeInHierarchy) { T c = t.go.GetComponent<T>(); if (c != null) return c; }
			return default(T);
		}
		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) {
			foreach (Component c in comps.ToArray()) if (c is MonoBehaviour && !c.destroyed) Engine.Send(c, methodName, value);
		}
		public void BroadcastMessage(string methodName, object value = null) {
			var l = new List<GameObject>(); Engine.Tree(this, l);
			foreach (GameObject g in l) if (g.activeInHierarchy) g.SendMessage(methodName, value);
		}
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go?.tr; } }
		public override string name { get { return go?.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
		public void BroadcastMessage(string methodName, object value = null) { go.BroadcastMessage(methodName, value); }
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
		public bool isActiveAndEnabled { get { return _enabled && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, en, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) {
			MethodInfo mi = Engine.Find(GetType(), methodName, 0);
			return mi == null ? null : StartCoroutine((IEnumerator)mi.Invoke(this, null));
		}
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in Engine.routines) if (c.owner == this && c.first == routine) c.done = true; }
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.done = true; }
		public void StopAllCoroutines() { foreach (Coroutine c in Engine.routines) if (c.owner == this && c.invoke == null) c.done = true; }
		public void Invoke(string methodName, float time) { Engine.StartRoutine(this, Engine.Invoker(this, methodName, time), methodName); }
		public void CancelInvoke() { foreach (Coroutine c in Engine.routines) if (c.owner == this && c.invoke != null) c.done = true; }
		public bool IsInvoking(string methodName) { foreach (Coroutine c in Engine.routines) if (c.owner == this && c.invoke == methodName && !c.done) return true; return false; }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Transform : Component, IEnumerable {
		internal Transform par;
		internal List<Transform> kids = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;
		internal Transform() { }
		public Transform parent { get { return par; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.par != null) t = t.par; return t; } }
		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index) { return kids[index]; }
		public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.par) if (t == p) return true; return false; }
		public int GetSiblingIndex() { return par == null ? 0 : par.kids.IndexOf(this); }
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
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		static float D(float a, float b) { return b == 0 ? a : a / b; }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z)); }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays) {
			if (p == this || (p != null && p.IsChildOf(this))) return;
			Vector3 pos = position, sc = lossyScale;
			par?.kids.Remove(this);
			par = p;
			p?.kids.Add(this);
			if (worldPositionStays) { position = pos; localScale = par == null ? sc : Div(sc, par.lossyScale); }
			Engine.Sync(go);
		}
		public void SetAsLastSibling() { if (par != null) { par.kids.Remove(this); par.kids.Add(this); } }
	}
}

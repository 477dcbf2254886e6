// Stand-in for Unity's engine (UnityEngine): the frame loop, life cycle messages, coroutines, Time, Input and the host's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public static class EngineHost {
		public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }
		public static void Step(float dt) { Engine.Step(dt); }
		public static void PressKey(KeyCode key) { Input.pressed.Add(key); }
		public static void SetPlatform(RuntimePlatform p) { Application.plat = p; }
		public static void SetPersistentDataPath(string path) { Application.dataDir = path; PlayerPrefs.prefs = null; }
		public static string resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static bool quitRequested { get; internal set; }
		public static void Pause(bool paused) { Engine.SendAll("OnApplicationPause", paused); }
		public static void Reset() { Engine.Reset(); }
		public static List<GameObject> RootObjects() { return Engine.objects.FindAll(g => !g.destroyed && g.tr.par == null && !g.prefab && !g.hold); }
		public static event Action onFrame;
		internal static void Frame() { onFrame?.Invoke(); }
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int frame;
		internal float until;
		internal bool done;
	}

	public static class Time {
		public static float deltaTime, unscaledDeltaTime, time, realtimeSinceStartup;
		public static float timeScale = 1f;
		public static int frameCount;
	}

	public static class Input {
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<(Object o, float t)> later = new List<(Object, float)>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static List<WWW> requests = new List<WWW>();
		static Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
		const BindingFlags All = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static MethodInfo Find(Type type, string name, int args) {
			if (cache.TryGetValue((type, name, args), out MethodInfo r)) return r;
			for (Type t = type; r == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(All))
					if (m.Name == name && !m.IsGenericMethod && m.GetParameters().Length == args) { r = m; break; }
			return cache[(type, name, args)] = r;
		}
		internal static bool Send(Component c, string name, object arg = null) {
			Type t = c.GetType();
			MethodInfo m = arg != null ? Find(t, name, 1) ?? Find(t, name, 0) : Find(t, name, 0) ?? Find(t, name, 1);
			if (m == null) return false;
			try {
				object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator e && c is MonoBehaviour mb) StartRoutine(mb, e);
			} catch (TargetInvocationException e) { Debug.LogException(e.InnerException); } catch (ArgumentException e) { Debug.LogException(e); }
			return true;
		}
		internal static void SendAll(string name, object arg) {
			foreach (MonoBehaviour m in Live()) if (!m.destroyed && m.go.on) Send(m, name, arg);
		}
		static List<MonoBehaviour> Live() {
			var r = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray()) if (g.on && !g.destroyed) foreach (Component c in g.comps) if (c is MonoBehaviour m) r.Add(m);
			return r;
		}
		internal static void Tree(GameObject g, List<GameObject> l) { l.Add(g); foreach (Transform k in g.tr.kids.ToArray()) Tree(k.go, l); }

		internal static void Wake(MonoBehaviour m) {
			if (!m.awoken) { m.awoken = true; Send(m, "Awake"); }
			if (m.enabled && !m.en && m.go.on && !m.destroyed) { m.en = true; Send(m, "OnEnable"); }
		}
		internal static void Enable(MonoBehaviour m, bool v) {
			if (v == m.en) return;
			m.en = v;
			Send(m, v ? "OnEnable" : "OnDisable");
		}
		internal static void Sync(GameObject g) {
			var l = new List<GameObject>(); Tree(g, l);
			foreach (GameObject x in l) {
				if (x.destroyed) continue;
				bool live = x.Live;
				if (live == x.on) continue;
				x.on = live;
				foreach (Component c in x.comps.ToArray())
					if (c is MonoBehaviour m && !m.destroyed) {
						if (live) { if (!x.on) break; Wake(m); }
						else { if (m.en) { m.en = false; Send(m, "OnDisable"); } StopAll(m); }
					}
			}
		}
		static void StopAll(MonoBehaviour m) { foreach (Coroutine c in routines) if (c.owner == m) c.done = true; }

		internal static void Destroy(Object o) {
			if (o == null) return;
			if (o is GameObject g) {
				var l = new List<GameObject>(); Tree(g, l);
				foreach (GameObject x in l) if (x.on) { x.active = false; Sync(x); x.active = true; }
				foreach (GameObject x in l) foreach (Component c in x.comps.ToArray()) if (c is MonoBehaviour m && m.awoken && !m.destroyed) Send(m, "OnDestroy");
				foreach (GameObject x in l) { x.destroyed = true; x.on = false; foreach (Component c in x.comps) { c.destroyed = true; if (c is MonoBehaviour m) StopAll(m); } }
				g.tr.par?.kids.Remove(g.tr);
				objects.RemoveAll(x => x.destroyed);
			} else if (o is Component c) {
				if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
				if (c is MonoBehaviour m) {
					if (m.en) { m.en = false; Send(m, "OnDisable"); }
					StopAll(m);
					if (m.awoken) Send(m, "OnDestroy");
				}
				c.go.comps.Remove(c);
				c.destroyed = true;
			} else o.destroyed = true;
		}

		internal static Object Clone(Object orig) {
			if (orig == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = orig as GameObject ?? (orig as Component)?.go;
			if (src == null) { Object o = orig.Copy(); o.destroyed = false; o.name = orig.name + "(Clone)"; return o; }
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component a, Component b)>();
			GameObject root = CloneGo(src, map, pairs);
			root.name = src.name + "(Clone)";
			foreach (var p in pairs) {
				if (p.a is Behaviour ba) ((Behaviour)p.b).enabled = ba.enabled;
				// Every field except delegates and constants is copied, private and non-serialized
				// ones included. Reference values other than objects, arrays and lists are shared
				// with the original. Unity's Instantiate copies only serialized fields and
				// deep-copies serializable classes.
				for (Type t = p.a.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(All))
						if (!typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsLiteral) f.SetValue(p.b, Map(f.GetValue(p.a), map));
			}
			var l = new List<GameObject>(); Tree(root, l);
			foreach (GameObject x in l) x.hold = false;
			Sync(root);
			return map[orig];
		}
		static GameObject CloneGo(GameObject s, Dictionary<Object, Object> map, List<(Component, Component)> pairs) {
			var g = new GameObject(s.name, false, true) { active = s.active };
			map[s] = g; map[s.tr] = g.tr;
			g.tr.localPosition = s.tr.localPosition; g.tr.localScale = s.tr.localScale; g.tr.localEulerAngles = s.tr.localEulerAngles;
			foreach (Component c in s.comps) {
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g; g.comps.Add(n); map[c] = n; pairs.Add((c, n));
			}
			foreach (Transform k in s.tr.kids) { GameObject kg = CloneGo(k.go, map, pairs); kg.tr.par = g.tr; g.tr.kids.Add(kg.tr); }
			return g;
		}
		static object Map(object v, Dictionary<Object, Object> map) {
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a && a.Rank == 1) { var b = (Array)a.Clone(); for (int i = 0; i < a.Length; i++) b.SetValue(Map(a.GetValue(i), map), i); return b; }
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) n.Add(Map(x, map));
				return n;
			}
			return v;
		}

		internal static Coroutine StartRoutine(MonoBehaviour m, IEnumerator e) {
			if (e == null) return null;
			if (m.destroyed || !m.go.on) { Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!"); return null; }
			var c = new Coroutine { owner = m };
			c.stack.Push(e);
			routines.Add(c);
			Advance(c);
			return c;
		}
		static void Advance(Coroutine c) {
			while (!c.done) {
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); } catch (Exception x) { Debug.LogException(x); c.done = true; return; }
				if (c.done) return;
				if (!more) { c.stack.Pop(); if (c.stack.Count == 0) c.done = true; continue; }
				object y = e.Current;
				if (y is IEnumerator ie) { c.stack.Push(ie); continue; }
				c.wait = y; c.frame = Time.frameCount;
				if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
				return;
			}
		}
		static bool Ready(Coroutine c, bool end) {
			object w = c.wait;
			if (w is WaitForEndOfFrame) return end;
			if (end || Time.frameCount <= c.frame) return false;
			if (w is WaitForSeconds) return Time.time >= c.until;
			if (w is AsyncOperation a) return a.isDone;
			if (w is Coroutine r) return r.done;
			if (w is WWW x) return x.isDone;
			return true;
		}
		static bool Running(Coroutine c) { return !c.done && !c.owner.destroyed && c.owner.go.on; }
		static void RunRoutines(bool end) {
			foreach (Coroutine c in routines.ToArray())
				if (Running(c) && Ready(c, end)) Advance(c);
		}

		internal static void Step(float dt) {
			// Each pending request is waited on here, so it is done on the first step after it
			// starts, however long it takes. Unity's WWW instead finishes in the background over
			// as many frames as it needs.
			foreach (WWW w in requests.ToArray()) w.Finish();
			requests.Clear();
			Time.frameCount++;
			Time.unscaledDeltaTime = dt; Time.deltaTime = dt * Time.timeScale;
			// Real time here is only the sum of the steps the host passes in. Unity reads the real
			// clock, which keeps running whatever the step length.
			Time.time += Time.deltaTime; Time.realtimeSinceStartup += dt;
			Input.down = Input.pressed; Input.pressed = new HashSet<KeyCode>();
			foreach (var d in later.ToArray()) if (Time.time >= d.t) { later.Remove(d); Destroy(d.o); }
			foreach (AsyncOperation op in loads.ToArray()) { loads.Remove(op); LoadScene(op); }
			List<MonoBehaviour> ms = Live();
			foreach (MonoBehaviour m in ms) if (Ok(m) && !m.started) { m.started = true; Send(m, "Start"); }
			foreach (MonoBehaviour m in ms) if (Ok(m) && m.started) Send(m, "Update");
			RunRoutines(false);
			foreach (GameObject g in objects.ToArray()) if (g.on) foreach (Component c in g.comps.ToArray()) if (c is Animation a) a.Tick(Time.deltaTime);
			EngineHost.Frame();
			foreach (MonoBehaviour m in ms) if (Ok(m) && m.started) Send(m, "LateUpdate");
			RunRoutines(true);
			routines.RemoveAll(c => c.done || c.owner.destroyed);
			Input.down.Clear();
		}
		static bool Ok(MonoBehaviour m) { return !m.destroyed && m.go.on && m.enabled; }

		static void LoadScene(AsyncOperation op) {
			foreach (GameObject g in EngineHost.RootObjects()) if (!g.keep) Destroy(g);
			if (scenes.TryGetValue(op.scene, out Action build)) build();
			else Debug.LogError("Scene '" + op.scene + "' couldn't be loaded because it has not been registered.");
			op.progress = 1f; op.isDone = true;
			// As in Unity, what waits on the load resumes after the new scene's Awake and OnEnable, before its Start.
			foreach (Coroutine c in routines.ToArray()) if (c.wait == op && Running(c)) Advance(c);
		}

		internal static void Reset() {
			foreach (GameObject g in objects) { g.destroyed = true; g.on = false; foreach (Component c in g.comps) c.destroyed = true; }
			objects.Clear(); routines.Clear(); later.Clear(); scenes.Clear(); loads.Clear(); requests.Clear();
			Time.deltaTime = Time.unscaledDeltaTime = Time.time = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1f; Time.frameCount = 0;
			Input.pressed.Clear(); Input.down.Clear();
			EngineHost.quitRequested = false;
			PlayerPrefs.prefs = null;
			Resources.cache.Clear();
		}
	}
}

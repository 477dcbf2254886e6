// Stand-in for Unity's engine (UnityEngine): assets (Resources, TextAsset, Texture2D, Material), Renderer, Camera, Animation, particles, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine {
	public class TextAsset : Object {
		public string text { get; internal set; }
		public TextAsset(string text) { this.text = text; }
		public override string ToString() { return text; }
	}
	public enum TextureFormat { RGB24 = 3 }
	public class Texture : Object {
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// Copies nothing here; Unity reads the screen into the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}
	public class Material : Object {
		public int renderQueue = 2000;
	}

	public static class Resources {
		internal static Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
		static readonly string[] texts = { ".txt", ".csv", ".json", ".bytes", ".xml" };
		static TextAsset Text(string file) { return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) }; }
		static string TextFile(string path) {
			foreach (string e in texts) { string f = Path.Combine(EngineHost.resourcesPath, path + e); if (File.Exists(f)) return f; }
			return null;
		}
		public static Object Load(string path) { return TextFile(path) != null ? Load(path, typeof(TextAsset)) : Load(path, typeof(Texture2D)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type) {
			if (type == typeof(TextAsset)) { string f = TextFile(path); return f == null ? null : Text(f); }
			if (cache.TryGetValue((path, type), out Object o) && o != null) return o;
			string n = Path.GetFileName(path);
			// Any path gives a 4x4 texture or a new object here, found or not; Unity returns null
			// for a missing asset.
			if (type == typeof(Texture2D) || type == typeof(Texture)) o = new Texture2D(4, 4) { name = n };
			else if (type == typeof(GameObject)) o = new GameObject(n, true);
			else if (typeof(Component).IsAssignableFrom(type)) o = new GameObject(n, true).AddComponent(type);
			else return null;
			return cache[(path, type)] = o;
		}
		public static T[] LoadAll<T>(string path) where T : Object {
			var r = new List<T>();
			string dir = Path.Combine(EngineHost.resourcesPath, path);
			if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(dir)) {
				var files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
				files.Sort(StringComparer.Ordinal);
				foreach (string f in files) if (Array.IndexOf(texts, Path.GetExtension(f).ToLowerInvariant()) >= 0) r.Add(Text(f) as T);
			}
			return r.ToArray();
		}
	}

	public class Renderer : Component {
		Material mat;
		public Material material { get { return mat ?? (mat = new Material { name = name }); } }
	}

	public class Camera : Behaviour {
		static Camera plain;
		public static Camera main {
			get {
				Camera c = FindObjectOfType<Camera>();
				if (c != null) return c;
				if (plain == null) plain = new GameObject("Main Camera", true).AddComponent<Camera>();
				return plain;
			}
		}
		/// <summary>
		/// Returns the point unchanged; Unity projects through the camera.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
		/// <summary>
		/// Always 0 here; Unity reports the live particle count.
		/// </summary>
		public int particleCount { get { return 0; } }
	}
	public class ParticleEmitter : Component {
		public bool emit = true;
		public int particleCount { get { return 0; } }
	}

	public class Animation : Behaviour {
		List<(float time, string fn, string arg)> events = new List<(float, string, string)>();
		float t;
		int next;
		bool playing;
		public void AddClipEvent(float time, string functionName, string stringParameter) {
			events.Add((time, functionName, stringParameter));
			events.Sort((a, b) => a.time.CompareTo(b.time));
		}
		public bool Play() { Rewind(); playing = true; return true; }
		public void Stop() { playing = false; Rewind(); }
		public void Rewind() { t = 0; next = 0; }
		public void Sample() { }
		internal void Tick(float dt) {
			if (!playing || !enabled) return;
			t += dt;
			while (playing && next < events.Count && events[next].time <= t) { var e = events[next++]; go.SendMessage(e.fn, e.arg); }
			if (next >= events.Count) playing = false;
		}
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, object> prefs;
		static string File_ { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
		static Dictionary<string, object> P {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, object>();
					try { if (File.Exists(File_)) prefs = JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(File_)) ?? prefs; }
					catch (Exception e) { Debug.LogWarning("PlayerPrefs: " + e.Message); }
				}
				return prefs;
			}
		}
		public static void SetString(string key, string value) { P[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return P.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return P.ContainsKey(key); }
		public static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(File_, JsonConvert.SerializeObject(P, Formatting.Indented));
		}
	}
}

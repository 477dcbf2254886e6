// Stand-in for Unity's engine (UnityEngine): Application, Screen, Handheld, Debug, platform and key enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum SystemLanguage { Arabic = 1, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Korean = 23, Polish = 27, Portuguese = 28, Russian = 30, Spanish = 34, Thai = 36, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
	public enum KeyCode { None = 0, Escape = 27 }
	public enum TextAnchor { UpperCenter = 1 }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditModeAttribute : Attribute { }

	public static class Application {
		internal static RuntimePlatform plat = RuntimePlatform.Android;
		internal static string dataDir = Path.Combine(AppContext.BaseDirectory, "PersistentData");
		public static RuntimePlatform platform { get { return plat; } }
		/// <summary>
		/// This is always false, even when the host sets an editor platform. Unity returns true in
		/// the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate = -1;
		public static string persistentDataPath { get { return dataDir; } }
		public static SystemLanguage systemLanguage {
			get {
				CultureInfo c = CultureInfo.CurrentUICulture;
				if (c.TwoLetterISOLanguageName == "zh") return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") || c.Name.EndsWith("MO") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				return langs.TryGetValue(c.TwoLetterISOLanguageName, out SystemLanguage l) ? l : SystemLanguage.Unknown;
			}
		}
		static readonly Dictionary<string, SystemLanguage> langs = new Dictionary<string, SystemLanguage> {
			{ "ar", SystemLanguage.Arabic }, { "en", SystemLanguage.English }, { "fr", SystemLanguage.French }, { "de", SystemLanguage.German },
			{ "it", SystemLanguage.Italian }, { "ja", SystemLanguage.Japanese }, { "ko", SystemLanguage.Korean }, { "pl", SystemLanguage.Polish },
			{ "pt", SystemLanguage.Portuguese }, { "ru", SystemLanguage.Russian }, { "es", SystemLanguage.Spanish }, { "th", SystemLanguage.Thai } };
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: " + url); }
		public static void Quit() {
			Console.WriteLine("Application.Quit");
			Engine.SendAll("OnApplicationQuit", null);
			EngineHost.quitRequested = true;
		}
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }
	public static class Screen {
		/// <summary>
		/// The sizes are fixed here, while Unity reports the real screen.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static int sleepTimeout;
	}
	public static class Handheld { public static void Vibrate() { Console.WriteLine("Handheld.Vibrate"); } }

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
	}
}

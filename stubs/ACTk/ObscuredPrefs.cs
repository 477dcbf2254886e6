// Replacement for Anti-Cheat Toolkit's ObscuredPrefs: values kept in PlayerPrefs as "value|check", the check a hash of key and value; a value edited in the prefs file raises onAlterationDetected when read.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static Action onAlterationDetected;

		static string Check(string key, string value)
		{
			byte[] h = SHA256.HashData(Encoding.UTF8.GetBytes("ACTk\n" + key + "\n" + value));
			return Convert.ToHexString(h, 0, 8);
		}

		static void Put(string key, string value) { PlayerPrefs.SetString(key, value + "|" + Check(key, value)); }

		// The stored text without its check; null when absent. An edited or unreadable entry raises onAlterationDetected.
		static string Take(string key)
		{
			if (!PlayerPrefs.HasKey(key)) return null;
			string s = PlayerPrefs.GetString(key, "");
			int i = s.LastIndexOf('|');
			string v = i < 0 ? s : s.Substring(0, i);
			if (i < 0 || s.Substring(i + 1) != Check(key, v))
			{
				Debug.Log("[ObscuredPrefs] altered value for key " + key);
				if (onAlterationDetected != null) onAlterationDetected();
			}
			return v;
		}

		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }

		public static void SetString(string key, string value) { Put(key, value ?? ""); }
		public static string GetString(string key, string defaultValue = "") { return Take(key) ?? defaultValue; }

		public static void SetInt(string key, int value) { Put(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			int r;
			return int.TryParse(Take(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out r) ? r : defaultValue;
		}
	}
}

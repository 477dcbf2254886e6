// Replacement for NGUI's Localization and UILocalize: CSV tables ("KEY,English,Korean,...") and labels that follow the language.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization {
	static readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();
	static string lang;

	public static string language {
		get { return lang; }
		set { lang = value; UILocalize.RefreshAll(); }
	}

	public static bool LoadCSV(TextAsset asset, bool merge) {
		if (asset == null) return false;
		List<List<string>> rows = Parse(asset.text);
		if (rows.Count == 0) return false;
		if (!merge) tables.Clear();
		List<string> head = rows[0];
		for (int c = 1; c < head.Count; ++c) if (!tables.ContainsKey(head[c])) tables[head[c]] = new Dictionary<string, string>();
		if (lang == null && head.Count > 1) lang = head[1];
		for (int r = 1; r < rows.Count; ++r) {
			List<string> row = rows[r];
			if (row[0].Length == 0) continue;
			for (int c = 1; c < head.Count && c < row.Count; ++c) if (row[c].Length > 0) tables[head[c]][row[0]] = row[c];
		}
		return true;
	}

	static List<List<string>> Parse(string s) {
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool quoted = false;
		for (int i = s.Length > 0 && s[0] == '\uFEFF' ? 1 : 0; i <= s.Length; ++i) {
			char ch = i < s.Length ? s[i] : '\n';
			if (quoted && i < s.Length) {
				if (ch != '"') cell.Append(ch);
				else if (i + 1 < s.Length && s[i + 1] == '"') { cell.Append('"'); ++i; }
				else quoted = false;
			} else if (ch == '"') quoted = true;
			else if (ch == ',') { row.Add(cell.ToString()); cell.Clear(); }
			else if (ch == '\n') {
				row.Add(cell.ToString()); cell.Clear();
				if (row.Count > 1 || row[0].Length > 0) rows.Add(row);
				row = new List<string>();
			} else if (ch != '\r') cell.Append(ch);
		}
		return rows;
	}

	static Dictionary<string, string> Table() {
		Dictionary<string, string> t;
		return lang != null && tables.TryGetValue(lang, out t) ? t : null;
	}

	public static string Get(string key) {
		Dictionary<string, string> t = Table();
		string v;
		return key != null && t != null && t.TryGetValue(key, out v) ? v : key;
	}

	public static bool Exists(string key) {
		Dictionary<string, string> t = Table();
		return key != null && t != null && t.ContainsKey(key);
	}
}

public class UILocalize : MonoBehaviour {
	public string key;
	static readonly List<UILocalize> live = new List<UILocalize>();

	void OnEnable() { live.Add(this); Refresh(); }
	void OnDisable() { live.Remove(this); }

	public void ChangeKey(string k) { key = k; Refresh(); }

	void Refresh() {
		UILabel label = GetComponent<UILabel>();
		// Only a UILabel gets the text; NGUI's UILocalize also handles other widgets such as
		// UIInput.
		if (label != null && !string.IsNullOrEmpty(key)) label.text = Localization.Get(key);
	}

	internal static void RefreshAll() {
		live.RemoveAll(l => l == null);
		foreach (UILocalize l in live.ToArray()) l.Refresh();
	}
}

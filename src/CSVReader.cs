using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Reads a CSV TextAsset from Resources: the first row names the columns, every other row is keyed
/// by its first cell. Quoted cells may hold commas, doubled quotes and line breaks.
/// </summary>
public class CSVReader
{
	public static Dictionary<string, Dictionary<string, object>> ReadForDictionary(string path)
	{
		TextAsset asset = Resources.Load<TextAsset>(path);
		if (asset == null)
			return null;

		List<List<string>> rows = Parse(asset.text);
		var result = new Dictionary<string, Dictionary<string, object>>();
		if (rows.Count == 0)
			return result;

		List<string> head = rows[0];
		for (int r = 1; r < rows.Count; ++r)
		{
			List<string> row = rows[r];
			if (row[0] == string.Empty)
				continue;
			var entry = new Dictionary<string, object>();
			for (int c = 0; c < head.Count; ++c)
				entry[head[c]] = c < row.Count ? row[c] : string.Empty;
			result[row[0]] = entry;
		}
		return result;
	}

	static List<List<string>> Parse(string text)
	{
		var rows = new List<List<string>>();
		var row = new List<string>();
		var cell = new StringBuilder();
		bool quoted = false;
		text = text.TrimStart('\uFEFF');
		for (int i = 0; i < text.Length; ++i)
		{
			char ch = text[i];
			if (quoted)
			{
				if (ch != '"') cell.Append(ch);
				else if (i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); ++i; }
				else quoted = false;
			}
			else if (ch == '"') quoted = true;
			else if (ch == ',') { row.Add(cell.ToString()); cell.Clear(); }
			else if (ch == '\n' || ch == '\r')
			{
				if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n') ++i;
				row.Add(cell.ToString()); cell.Clear();
				rows.Add(row); row = new List<string>();
			}
			else cell.Append(ch);
		}
		if (cell.Length > 0 || row.Count > 0)
		{
			row.Add(cell.ToString());
			rows.Add(row);
		}
		return rows;
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reads a CSV TextAsset from Resources: the first row names the columns, every other row is keyed
/// by its first cell. The balance tables hold plain cells, one row a line.
/// </summary>
public class CSVReader
{
	public static Dictionary<string, Dictionary<string, object>> ReadForDictionary(string path)
	{
		TextAsset asset = Resources.Load<TextAsset>(path);
		if (asset == null)
			return null;

		string[] lines = asset.text.Split('\n');
		Dictionary<string, Dictionary<string, object>> result = new Dictionary<string, Dictionary<string, object>>();
		string[] head = lines[0].Split(',');
		for (int r = 1; r < lines.Length; ++r)
		{
			string[] row = lines[r].Split(',');
			if (row[0] == string.Empty)
				continue;
			Dictionary<string, object> entry = new Dictionary<string, object>();
			for (int c = 0; c < head.Length; ++c)
				entry[head[c]] = c < row.Length ? row[c] : string.Empty;
			result[row[0]] = entry;
		}
		return result;
	}
}

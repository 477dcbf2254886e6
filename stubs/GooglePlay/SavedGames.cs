// Stand-in for Stan's Assets' Google Play saved games (GooglePlaySavedGamesManager, GP_Snapshot, GP_SpanshotLoadResult, GP_SnapshotConflict): snapshots kept by name in a JSON file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class GP_SnapshotMeta
{
	public string Title, Description;
	public long LastModifiedTimestamp;
}

public class GP_Snapshot
{
	public GP_SnapshotMeta meta = new GP_SnapshotMeta();
	public string stringData;
}

public class GP_SpanshotLoadResult : GooglePlayResult
{
	public GP_Snapshot Snapshot;
	public GP_SpanshotLoadResult(bool success, GP_Snapshot snapshot, string message = "") : base(success, message) { Snapshot = snapshot; }
}

public class GP_SnapshotConflict
{
	public GP_Snapshot Snapshot, ConflictingSnapshot;
	public void Resolve(GP_Snapshot chosen) { GooglePlaySavedGamesManager.Instance.Write(chosen); }
}

public class GooglePlaySavedGamesManager : SA_Singleton<GooglePlaySavedGamesManager>
{
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded, ActionGameSaveResult;
	public static event Action<GP_SnapshotConflict> ActionConflict;

	public static string filePath { get { return Path.Combine(Application.persistentDataPath, "SavedGames.json"); } }

	static Dictionary<string, GP_Snapshot> Read()
	{
		try { return JsonConvert.DeserializeObject<Dictionary<string, GP_Snapshot>>(File.ReadAllText(filePath)) ?? new Dictionary<string, GP_Snapshot>(); }
		catch (Exception) { return new Dictionary<string, GP_Snapshot>(); }
	}

	internal bool Write(GP_Snapshot s)
	{
		try
		{
			var all = Read();
			all[s.meta.Title] = s;
			Directory.CreateDirectory(Path.GetDirectoryName(filePath));
			File.WriteAllText(filePath, JsonConvert.SerializeObject(all, Formatting.Indented));
			return true;
		}
		catch (Exception e) { Debug.Log("[SavedGames] write failed: " + e.Message); return false; }
	}

	/// <summary>
	/// Only logs the snapshot names; the other arguments are ignored.
	/// </summary>
	public void ShowSavedGamesUI(string title, int maxNumberOfSavedGamesToShow, bool allowAddButton, bool allowDelete)
	{
		Debug.Log("[SavedGames] " + title + ": " + string.Join(", ", Read().Keys));
	}

	/// <summary>
	/// coverImage and playedTime are not stored; the real call saves both with the snapshot.
	/// </summary>
	public void CreateNewSnapshot(string name, string description, Texture2D coverImage, string data, long playedTime)
	{
		var s = new GP_Snapshot { stringData = data, meta = new GP_SnapshotMeta { Title = name, Description = description, LastModifiedTimestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() } };
		bool ok = Write(s);
		Debug.Log("[SavedGames] " + (ok ? "saved " : "could not save ") + name);
		if (ActionGameSaveResult != null) ActionGameSaveResult(new GP_SpanshotLoadResult(ok, s));
	}

	public void LoadSpanshotByName(string name)
	{
		GP_Snapshot s;
		bool ok = Read().TryGetValue(name, out s);
		if (ActionGameSaveLoaded != null) ActionGameSaveLoaded(new GP_SpanshotLoadResult(ok, s, ok ? "" : "no snapshot named " + name));
	}
}

// Stand-in for Stan's Assets' Google Play services (GooglePlayConnection, GooglePlayManager, GoogleCloudMessageService): a local player signs in at once; achievements and best scores are kept in memory; the UI calls are console lines.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayResult
{
	public bool IsSucceeded;
	public string message;
	public GooglePlayResult(bool success, string message = "") { IsSucceeded = success; this.message = message; }
}

public class GooglePlayConnectionResult
{
	public bool IsSuccess;
}

public class GooglePlayerTemplate
{
	public string playerId;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
	public static event Action ActionPlayerConnected, ActionPlayerDisconnected;

	public bool IsConnected { get; private set; }

	public void Connect()
	{
		if (IsConnected) return;
		string user = Environment.UserName;
		GooglePlayManager.Instance.player = new GooglePlayerTemplate { playerId = "local-" + user };
		IsConnected = true;
		Debug.Log("[GooglePlay] connected as " + user);
		// Raised inside Connect here; the real service reports later.
		if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(new GooglePlayConnectionResult { IsSuccess = true });
		if (ActionPlayerConnected != null) ActionPlayerConnected();
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public static event Action<GooglePlayResult> ActionAchievementsLoaded;

	public GooglePlayerTemplate player;
	public readonly List<string> achievements = new List<string>();
	public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

	public void UnlockAchievementById(string id)
	{
		if (achievements.Contains(id)) return;
		achievements.Add(id);
		Debug.Log("[GooglePlay] achievement unlocked: " + id);
	}

	public void SubmitScoreById(string id, long score)
	{
		long best;
		// Only a higher score replaces the best; a Play leaderboard set to lower-is-better would
		// keep the lower one.
		if (!scores.TryGetValue(id, out best) || score > best) scores[id] = score;
	}

	public void ResetLeaderBoard(string id) { scores.Remove(id); }

	public void ResetAllAchievements()
	{
		achievements.Clear();
		Debug.Log("[GooglePlay] achievements reset");
	}

	public void ShowAchievementsUI() { Debug.Log("[GooglePlay] achievements UI: " + string.Join(", ", achievements)); }

	public void ShowLeaderBoardsUI()
	{
		List<string> l = new List<string>();
		foreach (var s in scores) l.Add(s.Key + "=" + s.Value);
		Debug.Log("[GooglePlay] leaderboards UI: " + string.Join(", ", l));
	}

	public void LoadAchievements()
	{
		if (ActionAchievementsLoaded != null) ActionAchievementsLoaded(new GooglePlayResult(true));
	}
}

public class GoogleCloudMessageService : SA_Singleton<GoogleCloudMessageService>
{
	public void RgisterDevice()
	{
		Debug.Log("[GooglePlay] device registered for cloud messages");
	}
}

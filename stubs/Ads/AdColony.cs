// Stand-in for AdColony: configuration is kept, but no video is ever available.
using System;
using UnityEngine;

public class AdColonyAd
{
	public string zoneID;
}

public static class AdColony
{
	public static Action OnVideoStarted;
	public static Action<bool> OnVideoFinished;
	public static Action<bool, string> OnAdAvailabilityChange;
	public static Action<AdColonyAd> OnVideoFinishedWithInfo;
	public static Action<bool, string, int> OnV4VCResult;

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		Debug.Log("[AdColony] configured " + appId + " v" + appVersion + " zones " + string.Join(",", zoneIds));
	}

	public static bool IsVideoAvailable(string zoneId) { return false; }

	public static bool ShowVideoAd(string zoneId) { return false; }
}

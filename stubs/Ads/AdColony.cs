// Stand-in for AdColony: configuration is kept; no video is available unless a test sets videoAvailable, and a shown video ends when OnVideoFinished is called, as the library would.
using System;
using UnityEngine;

public class AdColonyAd
{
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

	public static bool videoAvailable;

	public static bool IsVideoAvailable(string zoneId) { return videoAvailable; }

	public static bool ShowVideoAd(string zoneId)
	{
		if (videoAvailable) Debug.Log("[AdColony] show " + zoneId);
		return videoAvailable;
	}
}
